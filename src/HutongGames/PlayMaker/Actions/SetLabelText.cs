using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    /// <summary>
    /// Sets the text of a Label.
    /// </summary>
    [ActionCategory("NGUI")]
    [Tooltip("Sets a label text")]
	public class SetLabelText : NguiFsmAction
    {
        /// <summary>
        /// The target.
        /// Note that the target should have a NGUI Component attached.
        /// </summary>
        [RequiredField, Tooltip("The target.")]
        public FsmOwnerDefault gameObject;

        /// <summary>
        /// Text to set the label to.
        /// </summary>
        [RequiredField,Tooltip("Text to set the label to")]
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

        private void DoAction()
        {
			// Without a UILabel on the target, nothing is changed.
			if( cachedObject == null ) return;
            cachedObject.text = text.Value;
        }
	
		protected override void CacheTarget()
		{
			cachedObject = _target == null? null : _target.GetComponent<UILabel>();
		}
    }
}
