/*
 * Holds one global current alert. Setting a different alert publishes Event_CurrentChanged, and
 * Release processes the current alert before clearing it, which publishes again.
 */
using UnityEngine;

public class Alert {
	public string title         = string.Empty;
	public string message       = string.Empty;

	public Alert( string title, string message ) {
		this.title		= title;
		this.message	= message;
	}

	public static Subscription Event_CurrentChanged = new Subscription( );
	static Alert _Curret = null;
	public static Alert Curret { 
		get { return _Curret; }
		set {
			// Assigning the instance already held returns early, so subscribers hear only real
			// changes.
			if( _Curret == value ) { return; }
			_Curret		= value;
			Event_CurrentChanged.Publish( );		
		}
	}

	public static void Release ( ) {
		if( Curret == null ) { return; }
		Curret.Process( );
		Curret	= null;
	}

	public void Process ( ) {
	}
}
