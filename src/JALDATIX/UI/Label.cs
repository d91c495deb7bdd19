/*
 * Wraps an NGUI UILabel, taken from the same object in Awake if none is assigned. It offers a text
 * property that tolerates a missing label, plus a Reload hook that subclasses fill via OnRefresh.
 */
using UnityEngine;

namespace JALDATIX.UI {
	[AddComponentMenu("JALDATIX/UI/Label")]
	public class Label : MonoBehaviour {
		public UILabel label		= null;
		public bool reloadOnAwake	= true;

		void Awake( ) {
			if( label == null ) {
				label = GetComponent<UILabel>( );
			}
		}

		void Start( ) {
			// Reload runs in Start, after Awake has found the label.
			if( reloadOnAwake ) {
				Reload( ); } 
		}

		public string text {
			get { return label == null ? string.Empty : label.text; }
			set {
				if( label == null ) { return; }
				label.text = value;
			}
		}

		public void Reload ( ) { OnRefresh( ); }

		protected virtual    void OnRefresh  ( ) { }
	}
}
