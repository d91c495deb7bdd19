using UnityEngine;

/// <summary>
/// Attaching this script to a UIPanel turns on automatic clipping and dynamic clipping range readjustment every frame.
/// It's used by the scroll view for its own calculations, but it's also useful in general to stretch the panel to fit
/// the several UI widgets without the need to use the creepy mask texture combined with panel's alpha.
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Stretch Panel Clipping")]
public class UIPanelStretch : MonoBehaviour
{
	/// <summary>
	/// Camera used to determine the visible dimensions of the panel.
	/// </summary>
	
	public Camera uiCamera;

	/// <summary>
	/// Optional widget container.
	/// </summary>

	public UIWidget widgetContainer;

	/// <summary>
	/// Optional panel container.
	/// </summary>
	
	public UIPanel panelContainer;

	/// <summary>
	/// Alpha-relative widget size when stretching the panel.
	/// </summary>

	public Vector2 relativeSize = Vector2.one;

	/// <summary>
	/// Where should this panel stretch itself?
	/// </summary>

	public Style style = Style.None;

	public enum Style
	{
		None,
		Horizontal,
		Vertical,
		Both,
		BasedOnHeight,
	}

	UIRoot mRoot;
	UIPanel mPanel;

	/// <summary>
	/// Update needs a UIPanel on this object and returns every frame without one.
	/// </summary>
	void Awake() { mPanel = GetComponent<UIPanel>(); }

	void Start()
	{
		if (uiCamera == null)
		{
			// Auto-locate the UI camera
			uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
		}
		mRoot = NGUITools.FindInParents<UIRoot>(gameObject);
	}

	void Update ()
	{
		if (mPanel == null) return;
		if (style == Style.None) return;

		// The source rect comes from the panel container first, then the widget container, then
		// the camera. With none of them the clip range is left untouched.
		Rect rect = new Rect();

		if (panelContainer != null)
		{
			if (panelContainer.clipping == UIDrawCall.Clipping.None)
			{
				// An unclipped container counts as the whole screen centred on the origin. For
				// example, 1024x768 gives x -512..512 and y -384..384.
				rect.xMin = -Screen.width * 0.5f;
				rect.yMin = -Screen.height * 0.5f;
				rect.xMax = -rect.xMin;
				rect.yMax = -rect.yMin;
			}
			else
			{
				Vector4 clip = panelContainer.clipRange;
				// clipRange holds the centre in x,y and the size in z,w. A centre of 0 with width
				// 200 gives a left edge of -100.
				rect.x = clip.x - clip.z * 0.5f;
				rect.y = clip.y - clip.w * 0.5f;
				rect.width = clip.z;
				rect.height = clip.w;
			}
		}
		else if (widgetContainer != null)
		{
			Transform myTrans = widgetContainer.cachedTransform;
			Vector3 scale = myTrans.localScale;
			Vector3 pos = myTrans.localPosition;
			Vector3 size = widgetContainer.relativeSize;
			Vector3 offset = widgetContainer.pivotOffset;

			// Bottom-left corner should always remain at 0, 0
			offset.y -= 1f;
			offset.x *= widgetContainer.relativeSize.x * scale.x;
			offset.y *= widgetContainer.relativeSize.y * scale.y;

			// Apply the calculated values
			rect.x = pos.x + offset.x;
			rect.y = pos.y + offset.y;
			rect.width = size.x * scale.x;
			rect.height = size.y * scale.y;
		}
		else if (uiCamera != null)
		{
			rect = uiCamera.pixelRect;
		}
		else return;

		float hw = rect.width;
		float hh = rect.height;
		float adjustment = (mRoot != null) ? mRoot.pixelSizeAdjustment : 1f;

		// Scales both sides to the root's active height. The hh > 1 check keeps the division away
		// from zero. Example: activeHeight 720 with a height of 360 doubles both sides.
		if (adjustment != 1f && hh > 1f)
		{
			float scale = mRoot.activeHeight / hh;
			hw *= scale;
			hh *= scale;
		}

		Vector4 cr = mPanel.clipRange;

		// Both axes follow the height, so the width ignores the aspect ratio.
		if (style == Style.BasedOnHeight)
		{
			cr.z = relativeSize.x * hh;
			cr.w = relativeSize.y * hh;
		}
		else
		{
			if (style == Style.Both || style == Style.Horizontal) cr.z = relativeSize.x * hw;
			if (style == Style.Both || style == Style.Vertical) cr.w = relativeSize.y * hh;
		}
		// Only the size changes. The clip centre in x,y is kept.
		mPanel.clipRange = cr;
	}
}
