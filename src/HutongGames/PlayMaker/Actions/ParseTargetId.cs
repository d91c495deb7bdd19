/*
 * PlayMaker action that reads a target id from a scanned string into targetId, and writes 0 when
 * the string lacks the expected targets path segment.
 */
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Target")]
	[Tooltip("Parses string for a target id")]
	public class ParseTargetId : FsmStateAction
	{
		[UIHint(UIHint.Variable)]
		[RequiredField]
		public FsmString	targetUrl;
		[UIHint(UIHint.Variable)]
		[RequiredField]
		public FsmInt		targetId;
		
		// Code that runs on entering the state.
		public override void OnEnter()
		{
			// Reset first, so a string that fails IsValidQR leaves 0 rather than an earlier id.
			targetId.Value										= 0;          
			if (Targets.IsValidQR(targetUrl.Value))
				targetId.Value									= Targets.ParseQRForId(targetUrl.Value);
			
			Finish();
		}
	}
	
}
