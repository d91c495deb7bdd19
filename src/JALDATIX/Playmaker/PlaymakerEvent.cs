/*
 * Sends eventName to the assigned FSM when Trigger is called, or broadcasts it to every FSM when
 * none is assigned.
 */
using UnityEngine;

namespace JALDATIX.Playmaker {
	[AddComponentMenu( "JALDATIX/PlaymakerEvent" )]
	public class PlaymakerEvent : MonoBehaviour {
		public PlayMakerFSM fsm		= null;
		public string eventName		= "Event";
		public void Trigger( ) {
			if( fsm == null ) {
				PlayMakerFSM.BroadcastEvent( eventName );
			} else {
				fsm.SendEvent( eventName );
			}
		}
	}
}
