/*
 * Confirms or cancels the shared current currency transaction when the event action runs, as
 * eventType chooses. None does nothing, and so does either choice when no transaction is current.
 */
using UnityEngine;

[AddComponentMenu("Event/Actions/Currency/Transaction")]
public class Action_CurrencyTransaction : EventAction {

	public enum EventType{
		None,
		TransactionConfirmation,
		TransactionCancellation
	}

	public EventType eventType;
	
	void Awake () {

	}
	
	protected override void OnExecute () {
		switch(eventType)
		{
		case EventType.TransactionConfirmation:
			Currency.Transaction.CurrentComfirm();
			break;
		case EventType.TransactionCancellation:
			Currency.Transaction.CurrentCancel();
			break;
		}
	}
}
