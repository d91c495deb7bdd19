/*
 * A PlayMaker action that opens urlString when it is non-empty. It finishes at once whether or not
 * anything was opened.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions {
    [ActionCategory(ActionCategory.Application)]
    [Tooltip("Opens a URL")]
    public class URL : FsmStateAction {   
    	[Tooltip("URL to open")]
        public FsmString urlString;
        
        public override void Reset() {
            urlString = "http://www.google.com";
        }
        
        public override void OnEnter() {
            if (urlString.Value.Length > 0) {
                Application.OpenURL(urlString.Value);
            }
            Finish();
        }
    }
}
