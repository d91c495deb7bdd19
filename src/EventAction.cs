using UnityEngine;

/// <summary>
/// Something an EventTrigger does: the triggers on this GameObject's children (or on this object,
/// when it is a root) call Execute when they fire.
/// </summary>
public abstract class EventAction : MonoBehaviour {
	public void Execute ( ) { OnExecute( ); }

	protected abstract void OnExecute ( );
}
