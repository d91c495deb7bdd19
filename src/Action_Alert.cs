/*
 * Event action that raises a global alert from its title and message, or confirms and clears the
 * current alert.
 */
using UnityEngine;

[AddComponentMenu("Event/Actions/Alert")]
public class Action_Alert : EventAction {
	public enum EventType { None, Raise, Confirm }

	public EventType eventType	    = EventType.None;
	public string title             = string.Empty;
	public string message           = string.Empty;

	void Awake ( ) { }

	protected override void OnExecute( ) {
		// None matches no case, so executing it does nothing.
		switch( eventType ) {
		case EventType.Raise:
			Alert.Curret = new Alert( title, message );
			break;
		case EventType.Confirm:
			Alert.Release( );
			break;
		}
	}
}
