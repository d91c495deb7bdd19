using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Turns each finger of Input.touches into a Touch. A finger coming down sets lastTouch and
/// publishes event_TouchCreated; each move, and the lift or cancel, updates the Touch and publishes
/// it through its own event_StateChanged. A lifted or cancelled Touch is forgotten.
/// </summary>
[AddComponentMenu("Scripts/NguiTouchpad")]
public class NguiTouchpad : MonoBehaviour
{
	public class Touch
	{
		public			TouchPhase						state								= TouchPhase.Began;
		public			Position						positionEnd							= new Position();
		
		public			Subscription					event_StateChanged					= new Subscription();
		
		public class Position
		{
			public		Vector3							world								= Vector3.zero;
		}
	}
	
	public				Subscription					event_TouchCreated					= new Subscription();
	public				Touch							lastTouch							= null;
	
	/// <summary>
	/// The fingers that are down, by fingerId.
	/// </summary>
	Dictionary<int, Touch>								touches								= new Dictionary<int, Touch>();
	
	void				Update									()
	{
		foreach (var finger in Input.touches)
		{
			Touch										touch;
			
			if (finger.phase == TouchPhase.Began)
			{
				touch									= new Touch();
				touch.positionEnd.world					= WorldPosition(finger.position);
				touches[finger.fingerId]				= touch;
				lastTouch								= touch;
				event_TouchCreated						.Publish();
				continue;
			}
			
			// Stationary changes nothing, and a finger that came down before the touchpad existed
			// is not followed.
			if (finger.phase == TouchPhase.Stationary)											continue;
			if (!touches.TryGetValue(finger.fingerId, out touch))								continue;
			
			touch.state									= finger.phase;
			touch.positionEnd.world						= WorldPosition(finger.position);
			if (finger.phase != TouchPhase.Moved)		touches.Remove(finger.fingerId);
			touch.event_StateChanged					.Publish(touch);
		}
	}
	
	Vector3				WorldPosition							(Vector2 screenPosition)
	{
		return Camera.main.ScreenToWorldPoint			(screenPosition);
	}
}
