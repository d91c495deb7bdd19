/*
 * Turns the Escape key, which Android reports for its back button, into a PlayMaker event sent to
 * one FSM or broadcast to all.
 */
using UnityEngine;

namespace JALDATIX.Playmaker {
	[AddComponentMenu( "JALDATIX/Android Back Button" )]
	public class AndroidBackEvent : MonoBehaviour {
		public PlayMakerFSM fsm		= null;
		public string eventName		= "btnBack";

		private void Awake( ) {
			// On other platforms the component is disabled, so Update never runs and Escape is
			// ignored. The Windows editor is included as well.
			enabled = ( Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor );
		}

		private void Update( ) {
			if( Input.GetKeyUp( KeyCode.Escape ) ) {
				Trigger( );
			}
		}

		public void Trigger( ) {
			if( fsm == null ) {
				PlayMakerFSM.BroadcastEvent( eventName );
			} else {
				fsm.SendEvent( eventName );
			}
		}
	}
}
