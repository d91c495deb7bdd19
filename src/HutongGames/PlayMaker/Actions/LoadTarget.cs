/*
 * PlayMaker state action that passes the id in targetId to TargetLoader.Load when the state is
 * entered, then finishes at once.
 */
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Target")]
	[Tooltip("Loads a target by the supplied ID")]
	public class LoadTarget : FsmStateAction
	{
			
			[RequiredField]
			[UIHint(UIHint.Variable)]
			public FsmInt	targetId;
			
			
			// Code that runs on entering the state.
			public override void OnEnter()
			{
					// This only queues the id; TargetLoader swaps in the target on its next
					// Update.
					TargetLoader.Load(targetId.Value);
					Finish();
			}
	}
	
}
