/*
 * On Start, activates its GameObject only on iPhone or in the macOS editor, or only on other
 * platforms when invert is set.
 */
using UnityEngine;

namespace JALDATIX.Platforms {
	
	[AddComponentMenu( "JALDATIX/Platforms/Activate for iOS")]
	public class iOSActive : MonoBehaviour {
		public bool invert = false;
		void Start () {
			bool active								= ( Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor );
			active									= invert?!active:active;
			gameObject.SetActive( active );
		}
	}

}
