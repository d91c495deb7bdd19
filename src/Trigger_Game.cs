using UnityEngine;

[AddComponentMenu( "Scripts/Trigger_Game" )]
public class Trigger_Game : EventTrigger {
	public enum TriggerType { 
		GameFull,
		GameLite,
	}
	public enum TriggerStartType {
		OnAwake,
		OnStart,
	}
	
	public TriggerType triggerType;
	public bool invertTrigger = false;
	public TriggerStartType triggerstartType = TriggerStartType.OnStart;

    /// <summary>
    /// Awake runs before Start, so OnAwake triggers publish before any Start in the scene has run.
    /// </summary>
    void Awake() {
    	EventTriggerAwake();
    	
    	// trigger is initialized
    	isEnabled = true;
    	
    	// if this trigger must fire on awake (to invoke subscribed parent actions)
    	if ( triggerstartType == TriggerStartType.OnAwake ) {
    		subscription.Publish();
    	}
    	
    	// if this trigger is a start trigger, keep it enabled so Start runs
    	if ( triggerstartType == TriggerStartType.OnStart ) {
			// Start runs only on an enabled component, so it is enabled again here.
			enabled = true;
		}
    }
    
    void Start() {
    	// if trigger is an on start type, then publish subscribed parent actions
    	if ( triggerstartType == TriggerStartType.OnStart ) {
    		subscription.Publish();
    	}
    }
    
    /// <summary>
    /// Product type comes from the static Game data, so the result stays the same for the whole
    /// run.
    /// </summary>
    protected override bool ConditionsPassed() {
    	bool result = false;
    	
    	switch ( triggerType ) {
    	case TriggerType.GameFull:
    		if ( Game.GameInformation.productType == Game.GameInfo.ProductType.Full ) result = true;
    		break;
    	case TriggerType.GameLite:
    		if ( Game.GameInformation.productType == Game.GameInfo.ProductType.Lite ) result = true;
    		break;
    	}
    	
    	// Inverting makes GameFull pass on any product type other than Full.
    	if ( invertTrigger ) result = ! result;
    	
    	return result;
   	}
}
