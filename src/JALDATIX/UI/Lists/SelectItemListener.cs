/*
 * Forwards an NGUI click on this object to the linked SelectItem, and ignores clicks until one is
 * assigned.
 */
using UnityEngine;

namespace JALDATIX.UI.Lists {
	[AddComponentMenu( "JALDATIX/UI/Lists/Item Listener" )]
	public class SelectItemListener : MonoBehaviour {
		public SelectItem item		= null;
		
		void OnClick 	( ) {
			if( item == null ) { return; }
			item.OnSelect( );
		}
	}
}
