/*
 * Fires an event trigger when the current currency transaction changes: OnEnabled when one has
 * just been set, and OnDisabled when it has just been cleared.
 */
using UnityEngine;

[AddComponentMenu("Event/Triggers/Currency/Transaction")]
public class Trigger_CurrencyTransaction : EventTrigger {

	public enum TriggerType{
		OnEnabled,
		OnDisabled
	}

	public TriggerType triggerType;

	void Awake ()
	{
		// Listens to the shared static subscription, so it sees a change of the current
		// transaction made by any component.
		subscription = Currency.Transaction.Event_CurrentChanged;
		
		EventTriggerAwake();
		
		isEnabled = true;
		enabled = false;
	}
	
	protected override bool ConditionsPassed()
	{
		switch(triggerType)
		{
		case TriggerType.OnEnabled:
			if(Currency.Transaction.Curret == null)
				return false;
			
			return true;
			
		case TriggerType.OnDisabled:
			if(Currency.Transaction.Curret != null)
				return false;
			
			return true;
			
		default:
			return false;
		}
	}
}
