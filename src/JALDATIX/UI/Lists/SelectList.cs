/*
 * Rebuilds an NGUI grid of SelectItem rows. Reload runs OnRefresh, destroys the old rows, and can
 * restore the Awake-time position and clip offset. It then instantiates size copies of itemPrefab
 * and repositions the grid. Subclasses supply size and fill rows in ItemAdded, and clicked rows
 * come back through the Select message into OnSelect.
 */
using UnityEngine;
using System.Collections.Generic;

namespace JALDATIX.UI.Lists {
	[AddComponentMenu( "JALDATIX/UI/Lists/Select List" )]
	
	public class SelectList : MonoBehaviour {
		public UIDraggablePanel dragPanel = null;
		public UIPanel panel			= null;
		public UIGrid grid			    = null;
		public SelectItem itemPrefab	= null;

		public bool repositionOnReload  = false;
		private Vector3 position;

		private List<SelectItem> items	= new List< SelectItem >( );
        public bool	reloadOnAwake       = true;

		protected virtual 	int  size     { get { return 0; } }
		protected virtual 	void ItemAdded( SelectItem item ) { }
		protected SelectItem ItemFind( int index ) {
			if( index < 0        ) { return null; }
			if( index >= items.Count ) { return null; }
			return( items[ index ] ); }

		
		
		private void ItemAdd ( ) {
			GameObject go		= NGUITools.AddChild( grid.gameObject, itemPrefab.gameObject );
			SelectItem item 	= go.GetComponent< SelectItem >( );
				items.Add( item );
				// The index matches the row's slot in items, so ItemFind(index) returns this same
				// row.
				item.index	= items.Count - 1;
				item.owner	= this;
			ItemAdded( item );

			// OnRefresh runs after ItemAdded, so a row sees the data its subclass just gave it.
			item.OnRefresh( );
		}
		
		private void ItemsRemove ( ) {
			foreach( SelectItem i in items ) { ItemRemove( i ); }
			// Clearing after the destroy loop restarts indices at 0 on the next build.
			items.Clear( );
		}
		
		private void ItemRemove( SelectItem item ) {
			NGUITools.Destroy( item.gameObject );
		}

		public void Reload ( bool reposition = false ) {
			// OnRefresh runs before size is read, so a subclass can update its data source there
			// first.
			OnRefresh( );
			ItemsRemove( );

			if( reposition ) {
				transform.localPosition	    = position;
				Vector4 clipRange			= panel.clipRange;
					// Only the clip centre offset is reset. The clip width and height in z and w
					// are kept.
					clipRange.x			    = 0;
					clipRange.y			    = 0;
				panel.clipRange				= clipRange;
			}
			for( int i = 0; i < size; i++ ) {
				ItemAdd( );
			}
			grid.Reposition( );
		}
        protected virtual void OnRefresh ( ) { }

		void Select ( SelectItem item ) {
			OnSelect( item );
		}
		protected virtual void OnSelect( SelectItem item ) {}

		void Awake ( ) {
			position	= transform.localPosition;
		}
		
		void Start ( ) {
			enabled	    = false;
            // Start runs after Awake has saved the position, so a repositioning reload has a valid
            // target.
            if( reloadOnAwake ) { Reload( false ); }
		}
		
		void Update ( ) {
		}

	}
}
