using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    /// <summary>
    /// Gets the text of a Label.
    /// </summary>
    [ActionCategory("NGUI")]
    [Tooltip("Gets a label text")]
    public class GetLabelText : NguiFsmAction
    {
        /// <summary>
        /// The target.
        /// Note that the target should have a NGUI Component attached.
        /// </summary>
        [RequiredField, Tooltip("The target.")]
        public FsmOwnerDefault gameObject;

        /// <summary>
        /// Variable that receives the label's text.
        /// </summary>
        [RequiredField, UIHint(UIHint.Variable)]
        public FsmString text;

		/// <summary>
		/// Refreshed by CacheTarget only when the target object changes.
		/// </summary>
		private UILabel cachedObject;

        /// <summary>
        /// Runs the action.
        /// </summary>
        public override void OnEnter()
        {
            if (TargetValid(Fsm.GetOwnerDefaultTarget(gameObject)))
                DoAction();
            // Finishes in the same frame whether or not a label was found.
            Finish();
        }
		
		void DoAction()
		{
			// Without a UILabel, the variable keeps its previous value.
			if( cachedObject == null ) return;
			
			text.Value = cachedObject.text;
		}
		
		protected override void CacheTarget()
		{
			cachedObject = _target == null? null : _target.GetComponent<UILabel>();
		}
    }
}
