/*
 * PlayMaker action that looks up targetId among the target resources Targets loaded, sends
 * validEvent or invalidEvent to match, and then finishes.
 */
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Target")]
	[Tooltip("Tests to see if the supplied TargetID is available")]
	public class TargetAvailability : FsmStateAction
		{
		
			
			[RequiredField]
			[UIHint(UIHint.Variable)]
			public FsmInt		targetId;
			
			[Tooltip("Event to send if target is valid")]
			public FsmEvent validEvent;
			[Tooltip("Event to send if target is not valid")]
			public FsmEvent	invalidEvent;
		
		
			// Code that runs on entering the state.
			public override void OnEnter()
			{
					// Targets.Find returns null when no loaded Target has this id, and that case
					// sends invalidEvent.
					if (Targets.Find(targetId.Value) != null)	Fsm.Event(validEvent);
					else										Fsm.Event(invalidEvent);
					
					Finish();
			}
	}
	
}
