/*
 * One row of a SelectList. On Awake it links every child SelectItemListener to itself, and
 * OnSelect reports the row to its owning list through a Select message.
 */
using UnityEngine;

namespace JALDATIX.UI.Lists {
	[AddComponentMenu( "JALDATIX/UI/Lists/Item" )]
	public class SelectItem : MonoBehaviour {
	
		/// <summary>
		/// The owning list sets both fields when it creates the row; they are not serialized.
		/// </summary>
		[System.NonSerialized]
		public int index			= 0;
		[System.NonSerialized]
		public SelectList owner	    = null;
		
		void Awake ( ) {
			SelectItemListener[] list	= GetComponentsInChildren< SelectItemListener >( );
			foreach( SelectItemListener l in list ) {
				l.item	= this;
			}
		}

		public virtual void OnRefresh ( ) {

		}

		public virtual void OnSelect( ) {
			if( owner == null ) { return; }
			owner.SendMessage( "Select", this );
		}
	}
}
