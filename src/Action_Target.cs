/*
 * Puts the scene's Target back at its local origin with unit scale when this event action
 * executes.
 */
using UnityEngine;

[AddComponentMenu("Event/Actions/Target")]
public class Action_Target : EventAction
{
	void 				Awake				()
	{
		
	}
	
	protected override void 						OnExecute							()
	{
		var											target								= FindObjectOfType(typeof(Target)) as Target;
		// Without a Target in the scene, the action has no effect.
		if (target == null)															return;
		
		target.Transform.localPosition					= Vector3.zero;
		target.Transform.localScale						= Vector3.one;
	}
}
