/*
 * Fires its PlayMaker event, which defaults to InputSubmitted, when this object receives the
 * OnSubmit message.
 */
using UnityEngine;
using JALDATIX.Playmaker;

namespace JALDATIX.UI.Lists {
	[AddComponentMenu( "JALDATIX/UI/Input/Playmaker/Input Submitted" )]
	public class InputSubmitted : PlaymakerEvent {
		void Reset( ) { eventName = "InputSubmitted"; }
		void OnSubmit( ) {
			Trigger( );
		}
	}
}
