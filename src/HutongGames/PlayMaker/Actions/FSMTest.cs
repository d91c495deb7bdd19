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
            // The default is the format text that OnEnter stores.
            format = "MM/dd/yyyy HH:mm";
        }

        public override void OnEnter()
        {
            // Copies the format text itself into the output; no date is read or formatted.
            storeString.Value = format.Value;

            Finish();
        }
    }
}
