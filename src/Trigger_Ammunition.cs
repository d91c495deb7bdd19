/*
 * Event trigger bound to the shared Ammunition counter of the chosen type. On each change of the
 * total it tests either the change or the new total against threashold.
 */
using UnityEngine;

[AddComponentMenu("Event/Triggers/Ammunition")]
public class Trigger_Ammunition : EventTrigger {
	public enum TriggerType {
		OnChange, OnIncrease, OnDecrease, OnMatch, OnGreaterThan, OnLessThan
	}

	public TriggerType triggerType		= TriggerType.OnChange;
	public Ammunition.Types type		= Ammunition.Types.ClipSize;
	public int threashold				= 0;

	private Ammunition ammo;
	private int lastValue  = 0;

	void Awake ( ) {
		ammo			= Ammunition.Find( type );
		lastValue		= ammo.total;
		subscription	= ammo.event_TotoalChanged;
		EventTriggerAwake( );
		isEnabled		= true;
		enabled			= false;
	}

	protected override bool ConditionsPassed ( ) {
		int diff		= ammo.total - lastValue;
		// lastValue is updated before the switch, so each check compares against the previous call
		// whatever the result.
		lastValue		= ammo.total;

		switch( triggerType ) {
		case TriggerType.OnChange:
			return true;
		case TriggerType.OnIncrease:
			// Example: with threashold 0, a total going from 5 to 8 gives diff 3 and passes, while
			// a drop from 8 to 7 gives -1 and fails.
			if( diff > threashold ) { return true; }
			return false;
		case TriggerType.OnDecrease:
			if( diff < threashold ) { return true; }
			return false;
		case TriggerType.OnMatch:
			if( ammo.total == threashold ) { return true; }
			return false;
		case TriggerType.OnGreaterThan:
			if( ammo.total > threashold ) { return true; }
			return false;
		case TriggerType.OnLessThan:
			if( ammo.total < threashold ) { return true; }
			return false;
		}
		return false;
	}
}
