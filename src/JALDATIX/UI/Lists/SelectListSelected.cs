/*
 * Fires its PlayMaker event, which defaults to ListItemSelected, when a Select message reaches
 * this object, such as one sent by a SelectItem.
 */
using UnityEngine;
using JALDATIX.Playmaker;

namespace JALDATIX.UI.Lists {
	[AddComponentMenu( "JALDATIX/UI/Lists/Playmaker/List Item Selected Event" )]
	public class SelectListSelected : PlaymakerEvent {
		void Reset( ){ eventName = "ListItemSelected"; }
		void Select( SelectItem item ) {
			Trigger( );
		}
	}
}
