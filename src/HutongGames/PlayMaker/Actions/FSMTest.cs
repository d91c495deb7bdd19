using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory(ActionCategory.Time)]
    [Tooltip("Thi is the first tooltip")]
    public class FSMTest : FsmStateAction
    {
        [UIHint(UIHint.Variable)] //specifies that it can use a variable in Playmaker,
        [Tooltip("Store System DateTime as a string.")]
        public FsmString storeString;

        [Tooltip("Optional format string. E.g., MM/dd/yyy HH:mm")]
        public FsmString format;
        
        
        public override void Reset()
        {
            storeString = null;
            // The default format for the date and time that OnEnter stores.
            format = "MM/dd/yyyy HH:mm";
        }

        public override void OnEnter()
        {
            storeString.Value = System.DateTime.Now.ToString(format.Value);

            Finish();
        }
    }
}
