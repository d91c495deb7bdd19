/*
 * Event trigger on Alert.Event_CurrentChanged. Its conditions pass when an alert is current for
 * OnEnabled, or when none is for OnDisabled.
 */
using UnityEngine;

[AddComponentMenu("Event/Triggers/Alert")]
public class Trigger_Alert : EventTrigger {
	public enum TriggerType { OnEnabled, OnDisabled }

	public TriggerType triggerType	= TriggerType.OnEnabled;
	
	void Awake ( ) {
		// The subscription is assigned before EventTriggerAwake, which receives it already set.
		subscription	= Alert.Event_CurrentChanged;
		EventTriggerAwake( );
		isEnabled		= true;
		enabled			= false;
	}

	protected override bool ConditionsPassed ( ) {
		switch( triggerType ) {
		case TriggerType.OnEnabled:
			if( Alert.Curret == null ) { return false; }
			return true;
		case TriggerType.OnDisabled:
			if( Alert.Curret != null ) { return false; }
			return true;
		}
		return false;
	}
}
