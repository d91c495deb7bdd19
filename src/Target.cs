/*
 * Touch-driven view of a target image. A first touch held at least a tenth of a second and lifted
 * without moving places a mark, a first touch that moves pans, and a second touch pinches to zoom.
 * Touches come from the scene's NguiTouchpad: Delegate_TouchCreated claims up to two of them as
 * panTouch and zoomTouch and subscribes to their state changes, and Delegate_TouchChanged switches
 * touchMode and drives Pan_Update or Zoom_Update. Zoom scales about the midpoint of the two
 * touches through a temporary pivot, and the pan range grows with scale between scaleMin and
 * scaleMax.
 */
using UnityEngine;														// Include needed header files
using ST;

[AddComponentMenu("Scripts/Target")]
public class Target : EnhancedMonobehaviour
{
	public				int							sessionSizeMax						= 50;
	public				Vector2						size								= Vector2.one;
	
	
	public				static int 					sessionSizeCurrent					= 0;
	
	public				static int 					Selected							= 0;
	/// <summary>
	/// The instance TargetLoader last instantiated; null once it is unloaded.
	/// </summary>
	public				static Target				Current								= null;
	
	public				int							id;
	
	NguiTouchpad									touchPad;
	MarkManager										markManager;
	
	/// <summary>
	/// Holds the time the first touch began, then is overwritten with the held duration when a
	/// touch ends.
	/// </summary>
	float 											touchTime;
	
	public				Texture2D					textureReference;
	
	public				Color						markColor							= Color.black;
	public				Color						stageColor							= Color.red;
	
	public				TouchMode					touchMode							= TouchMode.None;
	public enum	TouchMode
	{
		None,
		Mark,
		Pan,
		Zoom,
	}
	
	void				Awake									()
	{
		// Helper transform used only while zooming; it stays a child of this target between zoom
		// steps.
		zoomPivot										= Transform.CreateChild("Zoom Pivot");
		
		touchPad										= FindObjectOfType(typeof(NguiTouchpad)) as NguiTouchpad;
		markManager										= FindObjectOfType(typeof(MarkManager)) as MarkManager;
		// Requires a MarkManager in the scene. Marks are placed relative to this transform.
		markManager.target								= Transform;
		Subscribe										();
		
		
		
	}
	
	void				Start									()
	{
		
	}
	
	void				Update									()
	{
		
	}

	
	void 				OnDrawGizmos							()
	{
		// Draws the target's size as a wire rectangle in local space in the editor.
		Gizmos.matrix							= transform.localToWorldMatrix;
		Gizmos.color							= Color.blue;
		Gizmos.DrawWireCube						(Vector3.zero, new Vector3(size.x, size.y, 1.0f));
	}
	
	void				OnDestroy								()
	{
		Unsubscribe										();
		// The manager's target is cleared only if it still points at this instance.
		if (markManager.target == Transform) markManager.target								= null;
	}
	
	void 				Subscribe								()
	{
		if (touchPad == null)														return;
		
		touchPad.event_TouchCreated.Subscribe			(Delegate_TouchCreated);
	}
	void 				Unsubscribe								()
	{
		if (touchPad == null)														return;
		
		touchPad.event_TouchCreated.Unsubscribe			(Delegate_TouchCreated);
		if (panTouch != null)						panTouch.event_StateChanged.Unsubscribe		(Delegate_TouchChanged);
		if (zoomTouch != null)						zoomTouch.event_StateChanged.Unsubscribe	(Delegate_TouchChanged);
	}
	
	/// <summary>
	/// Claims the touchpad's newest touch. The first becomes panTouch in Mark mode with its start
	/// time recorded, the second becomes zoomTouch in Zoom mode, and any further touches are
	/// ignored.
	/// </summary>
	public				void	Delegate_TouchCreated			()
	{
		var												touch							= touchPad.lastTouch;
		
		if (panTouch == null)
		{
			panTouch										= touch;
			touchMode										= TouchMode.Mark;
			touchTime										= Time.time;
			touchPad.lastTouch.event_StateChanged.Subscribe	(Delegate_TouchChanged);
			return;
		}
		if (zoomTouch == null)
		{
			zoomTouch										= touch;
			touchMode										= TouchMode.Zoom;
			touchPad.lastTouch.event_StateChanged.Subscribe	(Delegate_TouchChanged);
			return;
		}
	}
	
	public				void	Delegate_TouchChanged			(NguiTouchpad.Touch touch)
	{
		switch (touch.state)
		{
		case TouchPhase.Ended:
		case TouchPhase.Canceled:
			
			// Turns the start time into a held duration: a touch starting at 2.0 s and ending at
			// 2.3 s gives 0.3, which is long enough to mark.
			touchTime											= Time.time - touchTime;
			
			// A mark is made only when no movement switched the mode to Pan, the touch lasted at
			// least 0.1 s, and a MarkManager exists.
			if (touchMode == TouchMode.Mark && touchTime >= 0.1f && markManager != null)
			{
				// The release point is converted into this target's local space, so the mark is
				// stored relative to the target rather than the screen.
				Vector2											localPosition						= Transform.InverseTransformPoint(panTouch.positionEnd.world);
				if (MarkManager.MarkingEnabled)
				{
					if (audio != null && audio.clip != null)
					{
						audio.PlayOneShot							(audio.clip);
					}
					markManager.Create							(localPosition);
					ST.Database.Mark.Create						(localPosition);
					
				}
			}
			
			if (panTouch == touch)														panTouch			= null;
			if (zoomTouch == touch)														zoomTouch			= null;

			// If the first touch lifted while the second remains, the second is promoted to
			// panTouch, so panning continues with one finger.
			if (zoomTouch != null && panTouch == null)
			{
				panTouch										= zoomTouch;
				zoomTouch										= null;
			}
			
			// With a touch still down the mode becomes Pan; with none left it returns to None.
			if (panTouch != null)														touchMode			= TouchMode.Pan;
			if (panTouch == null)														touchMode			= TouchMode.None;
			
			
			break;
			
		// A moving first touch turns Mark into Pan, which also rules out a mark on release.
		case TouchPhase.Moved:
			
			switch (touchMode)
			{
			case TouchMode.Mark:
			case TouchMode.Pan:
				touchMode									= TouchMode.Pan;
				Pan_Update									();
				break; 
			case TouchMode.Zoom:
				Zoom_Update									();
				break;
			}
			
			break;
		}
	}
	
	
	


	Transform									zoomPivot;
	
	NguiTouchpad.Touch	_zoomTouch;
	/// <summary>
	/// Assigning a new touch records its position and resets lastZoomDistance, so the first zoom
	/// step compares against the distance when the second finger landed.
	/// </summary>
	NguiTouchpad.Touch	zoomTouch
	{
		get
		{
			return						_zoomTouch;
		}
		set
		{
			if (_zoomTouch == value)											return;
			_zoomTouch					= value;
			
			if (_zoomTouch != null)
			{
				zoomTouchPosition		= TouchPositionConvert(_zoomTouch.positionEnd.world);
				lastZoomDistance		= zoomDistance;
			}
			
		}
	}
	
	/// <summary>
	/// Places a world-space touch point at this target's depth and maps it into the parent's local
	/// space, which localPosition and the zoom pivot also use.
	/// </summary>
	Vector3								TouchPositionConvert(Vector2 worldPosition)
	{
		return Transform.parent.InverseTransformPoint	(
			new Vector3					(
				worldPosition.x, 		worldPosition.y,		Transform.position.z
			));
	}
	
	void								Zoom_TouchUpdate()
	{
		
		if (zoomTouch != null)
		{
			zoomTouchPosition			= TouchPositionConvert(zoomTouch.positionEnd.world);
		}
	}

	float			lastZoomDistance	= 0;
	/// <summary>
	/// Refreshes both touch positions, then returns the distance between them in parent space.
	/// </summary>
	float			zoomDistance
	{
		get
		{
			Zoom_TouchUpdate();
			Pan_TouchUpdate();
			
			return		(zoomTouchPosition - panTouchPosition).magnitude;
		}
	}
	/// <summary>
	/// The midpoint of the two touches, where the zoom pivot is placed.
	/// </summary>
	Vector3			zoomCenter
	{
		get
		{
			Zoom_TouchUpdate();
			Pan_TouchUpdate();
			
			return		(zoomTouchPosition + panTouchPosition) * 0.5f;
		}
	}
	
	/// <summary>
	/// Scale limits for each axis; Pan_Clamp also uses the x limits to size the pan range.
	/// </summary>
	public Vector3							scaleMin								= Vector3.one;
	public Vector3							scaleMax								= Vector3.one;
	Vector3									ClampScale								(Vector3 newScale)
	{
		return		new Vector3				(Mathf.Clamp(newScale.x, scaleMin.x, scaleMax.x), Mathf.Clamp(newScale.y, scaleMin.y, scaleMax.y), Mathf.Clamp(newScale.z, scaleMin.z, scaleMax.z));
	}
	
	Vector3					zoomTouchPosition				= Vector3.zero;
	
	
	
	/// <summary>
	/// Scales about the touch midpoint by the ratio of the current finger distance to the previous
	/// one; for example, fingers moving from 100 to 120 apart give a zoomAmount of 1.2. The target
	/// is briefly parented under a pivot at the midpoint, the pivot is scaled with ClampScale, and
	/// then the hierarchy is restored, which bakes the pivot's scale and offset into the target's
	/// own transform.
	/// </summary>
	void								Zoom_Update()
	{
		var								newZoomDistance			= zoomDistance;
		
		// A zero distance on either side would give a zero or infinite ratio, so the step is
		// skipped, but the distance is still recorded.
		if (newZoomDistance != 0 && lastZoomDistance != 0)
		{
			zoomPivot.ResetLocal		();
			zoomPivot.parent			= Transform.parent;
			zoomPivot.localPosition		= zoomCenter;
			Transform.parent			= zoomPivot;
			
			var							zoomAmount				= newZoomDistance / lastZoomDistance;
			zoomPivot.localScale 		= ClampScale(zoomPivot.localScale * zoomAmount);
			Transform.parent			= zoomPivot.parent;
			zoomPivot.parent			= Transform;
			zoomPivot.ResetLocal		();
		}
		lastZoomDistance				= newZoomDistance;
		
		// Clamped again because zooming about an off-centre point moves the target.
		Pan_Clamp						();

	}
	
	
	NguiTouchpad.Touch	_panTouch;
	/// <summary>
	/// A new touch's position is recorded, so Pan_Update measures movement from where that touch
	/// landed.
	/// </summary>
	NguiTouchpad.Touch	panTouch
	{
		get
		{
			return				_panTouch;
		}
		set
		{
			if (_panTouch == value)										return;
			_panTouch			= value;
			
			if (_panTouch != null)
			{
				panTouchPosition		= TouchPositionConvert(_panTouch.positionEnd.world);
			}
			
		}
	}
	

	
	void					Pan_TouchUpdate									()
	{
		if (panTouch != null)
		{
			panTouchPosition				= TouchPositionConvert(panTouch.positionEnd.world);
		}
	}
	
	Vector3					panTouchPosition				= Vector3.zero;
	public Vector3			panMax							= new Vector3(300, 450);
	
	/// <summary>
	/// Moves the target by how far panTouch moved in parent space since its last recorded position,
	/// records the new position, then clamps.
	/// </summary>
	void					Pan_Update()
	{
		if (panTouch != null)
		{
			var						newPanTouchPostion			= TouchPositionConvert(panTouch.positionEnd.world); 		
			var						panOffset					= newPanTouchPostion - panTouchPosition;
			
			Pan_TouchUpdate			();
			
			Transform.localPosition	+= panOffset;
			
			Pan_Clamp();
		}
	}
	
	/// <summary>
	/// Limits localPosition to a box whose half-size grows from zero at scaleMin.x to panMax at
	/// scaleMax.x, with Mathf.Lerp holding scaleRange to 0..1. For example, with scaleMin.x 1,
	/// scaleMax.x 3 and a scale of 2, scaleRange is 0.5, so x is held within ±150 for the default
	/// panMax.
	/// </summary>
	void					Pan_Clamp										()
	{
		var						scaleRange								= (Transform.localScale.x - scaleMin.x) / (scaleMax.x - scaleMin.x);
		var						newLocalPosition						= Transform.localPosition;
		
		newLocalPosition.x												= Mathf.Clamp(newLocalPosition.x, -Mathf.Lerp(0, panMax.x, scaleRange), Mathf.Lerp(0, panMax.x, scaleRange));
		newLocalPosition.y												= Mathf.Clamp(newLocalPosition.y, -Mathf.Lerp(0, panMax.y, scaleRange), Mathf.Lerp(0, panMax.y, scaleRange));
		
		Transform.localPosition											= newLocalPosition;
	}
	

}
