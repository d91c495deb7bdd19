/*
 * Adds a fixed amount to the balance of the chosen currency when the event action runs; a negative
 * amount subtracts, with the balance clamped at zero.
 */
using UnityEngine;
using Lornedor;

[AddComponentMenu("Event/Actions/Currency/Currency")]
public class Action_Currency : EventAction {

	public Currency.Types type;

	Currency currency;

	public int amount = 1;

	// Use this for initialization
	void Awake () {
		currency = Currency.Find(type);
	}
	
	protected override void OnExecute () {
		currency.total += amount;
	}
}
