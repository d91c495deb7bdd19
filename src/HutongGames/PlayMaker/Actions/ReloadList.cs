/*
 * PlayMaker action that, on entering its state, reloads the first SelectList on the owner target
 * or its children, passing withResposition.
 */
using UnityEngine;
using JALDATIX.UI.Lists;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("UI")]
	[Tooltip("Reloads a list")]
	
	public class ReloadList : FsmStateAction
	{
		[RequiredField]
		public FsmOwnerDefault gameObject;
		public bool withResposition = false;
		
		public override void OnEnter()
		{
            GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
            if (go != null)
            {
                SelectList list = go.GetComponentInChildren<SelectList>();
                if (list != null)
                {
                    list.Reload(withResposition);
                }
            }

            // Finish runs even when no target or list is found, so the state never stalls.
            Finish();
		}
	}
}
