// Stand-in for the NGUI plug-in: the panel with its clipping (UIPanel, UIDrawCall.Clipping), the
// draggable panel and the UI root. Nothing is drawn or clipped: a panel keeps its clip range.
using UnityEngine;

public static class UIDrawCall
{
	public enum Clipping
	{
		None,
		AlphaClip,
	}
}

public class UIPanel : MonoBehaviour
{
	public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;

	/// <summary>The clipped area: its centre in x, y and its size in z, w.</summary>
	public Vector4 clipRange;
}

/// <summary>A panel that is scrolled by moving it: ResetPosition puts it back where it started.</summary>
public class UIDraggablePanel : MonoBehaviour
{
	Vector3 startPosition;

	void Awake()
	{
		startPosition = transform.localPosition;
	}

	/// <summary>Back to the local position at Awake, with the panel's clip range centred at 0, 0.</summary>
	public void ResetPosition()
	{
		transform.localPosition = startPosition;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel == null) return;
		Vector4 clip = panel.clipRange;
		clip.x = 0f;
		clip.y = 0f;
		panel.clipRange = clip;
	}
}

/// <summary>The top of a UI: the height in units the UI is laid out for.</summary>
public class UIRoot : MonoBehaviour
{
	/// <summary>True: the UI is as high as the screen in pixels; false: manualHeight high.</summary>
	public bool automatic = true;
	public int manualHeight = 720;

	public int activeHeight { get { return automatic ? Screen.height : manualHeight; } }

	/// <summary>UI units per pixel of the screen.</summary>
	public float pixelSizeAdjustment { get { return (float)activeHeight / Screen.height; } }
}
