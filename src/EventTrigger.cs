using UnityEngine;

/// <summary>
/// Runs the EventActions of its parent GameObject (of its own when it has no parent) each time
/// subscription publishes while isEnabled is set and ConditionsPassed. The actions are looked up
/// at each publish, so actions added after EventTriggerAwake, or whose Awake has not run yet, are
/// found. Subclasses call EventTriggerAwake from their own Awake, after assigning subscription if
/// they listen to another one.
/// </summary>
public abstract class EventTrigger : MonoBehaviour {
	protected Subscription	subscription	= new Subscription( );
	protected bool			isEnabled		= false;
	private Subscription	_subscribed		= null;

	protected abstract bool ConditionsPassed ( );

	protected void EventTriggerAwake ( ) {
		// The subscription is kept, so OnDestroy leaves the one subscribed to even if the field
		// is assigned again later.
		_subscribed		= subscription;
		_subscribed.Subscribe( Delegate_Published );
	}

	void OnDestroy ( ) {
		if( _subscribed == null ) { return; }
		_subscribed.Unsubscribe( Delegate_Published );
		_subscribed		= null;
	}

	private void Delegate_Published ( ) {
		if( !isEnabled ) { return; }
		if( !ConditionsPassed( ) ) { return; }
		Transform owner		= transform.parent != null ? transform.parent : transform;
		foreach( EventAction action in owner.GetComponents<EventAction>( ) ) {
			action.Execute( );
		}
	}
}
