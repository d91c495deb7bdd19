/*
 * Fires an event trigger when a currency balance changes and the chosen condition on that change,
 * or on the new balance, holds.
 */
using UnityEngine;
using Lornedor;

[AddComponentMenu("Event/Triggers/Currency/Currency")]
public class Trigger_Currency : EventTrigger {

	public enum TriggerType{
		OnChange,
		OnIncrease,
		OnDecrease,
		OnMatch,
		OnGreaterThan,
		OnLessThan
	}

	public TriggerType triggerType;
	public Currency.Types currencyType;
	public int threashold;

	Currency currency;

	int lastValue;

	void Awake ()
	{
		currency = Currency.Find(currencyType);
		
		lastValue = currency.total;
		
		subscription = currency.event_TotoalChanged;
		
		EventTriggerAwake();
		
		// Leaves the trigger marked enabled while switching off the component's own Unity updates.
		isEnabled = true;
		enabled = false;
	}
	
	protected override bool ConditionsPassed()
	{
		// lastValue is updated on every check, so deltas are measured per change. The threshold is
		// signed: OnIncrease with 3 passes a move from 10 to 15 (delta 5), and OnDecrease needs a
		// threshold of -3 to pass only drops larger than 3, as in 10 to 5 (delta -5).
		int delta = currency.total - lastValue;
		lastValue = currency.total;

		switch(triggerType)
			{
			case TriggerType.OnChange:
				return true;
					
			case TriggerType.OnIncrease:
				if(delta > threashold)
					return true;
				else return false;
				
			case TriggerType.OnDecrease:
				if(delta < threashold)
					return true;
				else return false;
				
			case TriggerType.OnMatch:
				if(currency.total == threashold)
					return true;
				else return false;
				
			case TriggerType.OnGreaterThan:
				if(currency.total > threashold)
					return true;
				else return false;
				
			case TriggerType.OnLessThan:
				if(currency.total < threashold)
					return true;
				else return false;
				
			default:
				return false;
			}
	}
}
