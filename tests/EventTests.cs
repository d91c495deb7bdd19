/*
 * Checks triggers that sit on a child object, watch a value and run the event actions on their
 * parent when their condition holds. The watched values are ammunition, currency, an alert or a
 * transaction. AddTrigger sets each trigger's fields before it wakes, and Counted actions record
 * how often they ran. The tests change totals and the static current objects directly, then read
 * the runs, PlayerPrefs and what is current.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EventTriggerAndActionTests : SceneTest
{
	class Counted : EventAction
	{
		public int runs;
		protected override void OnExecute() { runs++; }
	}

	/// <summary>A child trigger set up before its Awake, as the scene's saved fields are.</summary>
	static T AddTrigger<T>(GameObject parent, Action<T> set) where T : EventTrigger
	{
		var child = new GameObject(typeof(T).Name);
		child.SetActive(false);
		// Parenting comes first, so the trigger wakes under the object whose actions it runs.
		child.transform.parent = parent.transform;
		set(child.AddComponent<T>());
		// Activating wakes the trigger with the fields the caller set.
		child.SetActive(true);
		return child.GetComponent<T>();
	}

	static Counted Listener<T>(Action<T> set) where T : EventTrigger
	{
		var parent = new GameObject("Listener");
		var counted = parent.AddComponent<Counted>();
		AddTrigger(parent, set);
		return counted;
	}

	[Fact]
	public void AnEmptyClipRaisesAnAlertThatReloadingConfirms()
	{
		var clip = Ammunition.Find(Ammunition.Types.ClipSize);
		clip.total = 2;
		var alarm = new GameObject("Alarm");
		var raise = alarm.AddComponent<Action_Alert>();
		raise.eventType = Action_Alert.EventType.Raise;
		raise.title = "Empty";
		raise.message = "Reload";
		// The alarm raises its alert when the clip reaches 0 but not at 1. The confirm object's
		// OnIncrease trigger confirms the alert when the clip is refilled.
		AddTrigger<Trigger_Ammunition>(alarm, t => t.triggerType = Trigger_Ammunition.TriggerType.OnMatch);
		var shown = Listener<Trigger_Alert>(t => t.triggerType = Trigger_Alert.TriggerType.OnEnabled);
		var released = Listener<Trigger_Alert>(t => t.triggerType = Trigger_Alert.TriggerType.OnDisabled);
		var confirm = new GameObject("Confirm");
		confirm.AddComponent<Action_Alert>().eventType = Action_Alert.EventType.Confirm;
		AddTrigger<Trigger_Ammunition>(confirm, t => t.triggerType = Trigger_Ammunition.TriggerType.OnIncrease);
		Host.Frame();

		clip.total = 1;
		Assert.Null(Alert.Curret);
		clip.total = 0;
		Assert.Equal("Reload", Alert.Curret.message);
		// Each alert listener runs once: OnEnabled when the alert is raised and OnDisabled when it
		// is confirmed.
		Assert.Equal(new[] { 1, 0 }, new[] { shown.runs, released.runs });
		clip.total = 6;
		Assert.Null(Alert.Curret);
		Assert.Equal(new[] { 1, 1 }, new[] { shown.runs, released.runs });
	}

	[Theory]
	[InlineData(Trigger_Currency.TriggerType.OnChange, 0, new[] { 6, 6, 2 }, 2)]
	[InlineData(Trigger_Currency.TriggerType.OnIncrease, 2, new[] { 7, 10, 9 }, 1)]
	[InlineData(Trigger_Currency.TriggerType.OnDecrease, -2, new[] { 3, 0, 4 }, 1)]
	[InlineData(Trigger_Currency.TriggerType.OnMatch, 4, new[] { 4, 3, 4 }, 2)]
	[InlineData(Trigger_Currency.TriggerType.OnGreaterThan, 4, new[] { 6, 4, 5 }, 2)]
	[InlineData(Trigger_Currency.TriggerType.OnLessThan, 4, new[] { 3, 4, 5 }, 1)]
	public void AmmunitionAndCurrencyTriggersRunTheirActionsOnlyWhenTheChangeOrTotalPassesTheThreshold(Trigger_Currency.TriggerType type, int threshold, int[] totals, int runs)
	{
		var ammo = Ammunition.Find(Ammunition.Types.StockPile);
		var cash = Currency.Find(Currency.Types.Cash);
		ammo.total = cash.total = 5;
		// The cast relies on both trigger type enums giving the same kinds the same numbers.
		var ammoRuns = Listener<Trigger_Ammunition>(t => { t.type = Ammunition.Types.StockPile; t.triggerType = (Trigger_Ammunition.TriggerType)type; t.threashold = threshold; });
		var cashRuns = Listener<Trigger_Currency>(t => { t.triggerType = type; t.threashold = threshold; });

		// Both totals start at 5 and take the same values, so one expected count fits both
		// triggers. With OnChange the repeated 6 is no change, giving 2 runs, and with
		// OnGreaterThan 4 only 6 and 5 count.
		foreach (int total in totals) ammo.total = cash.total = total;

		Assert.Equal(runs, ammoRuns.runs);
		Assert.Equal(runs, cashRuns.runs);
	}

	[Fact]
	public void CurrencyActionsKeepTheBalanceInPlayerPrefsAndNeverBelowZero()
	{
		var wallet = new GameObject("Wallet");
		var earn = wallet.AddComponent<Action_Currency>();
		earn.amount = 30;
		// Execute adds the amount to Cash and stores the balance under the Cash key.
		earn.Execute();
		Assert.Equal(30, PlayerPrefs.GetInt("Cash", 0));

		// Taking 50 from 30 stops at 0 rather than going negative.
		earn.amount = -50;
		earn.Execute();
		Assert.Equal(0, Currency.Find(Currency.Types.Cash).total);

		earn.amount = 12;
		earn.Execute();
		// After the reset, reinitializing Currency reads the balance back from PlayerPrefs: 0 plus
		// 12 gives 12.
		Host.Reset();
		Reinitialize(typeof(Currency));
		Assert.Equal(12, Currency.Find(Currency.Types.Cash).total);
	}

	[Fact]
	public void ATransactionIsConfirmedOnlyWithinTheBalanceOrCancelledAndItsCallbackIsTold()
	{
		var cash = Currency.Find(Currency.Types.Cash);
		cash.total = 10;
		var closed = Listener<Trigger_CurrencyTransaction>(t => t.triggerType = Trigger_CurrencyTransaction.TriggerType.OnDisabled);
		var shop = new GameObject("Shop");
		var action = shop.AddComponent<Action_CurrencyTransaction>();
		AddTrigger<Trigger_CurrencyTransaction>(shop, t => t.triggerType = Trigger_CurrencyTransaction.TriggerType.OnEnabled);
		var told = new List<bool>();

		// Each new current transaction wakes the shop's OnEnabled trigger, whose action settles it
		// at once with no frame needed. Of a balance of 10, 4 is confirmed and leaves 6. Then 7
		// exceeds 6 and is refused, and 1 is cancelled. Each close runs the OnDisabled listener
		// and clears the current transaction.
		action.eventType = Action_CurrencyTransaction.EventType.TransactionConfirmation;
		Currency.Transaction.Curret = new Currency.Transaction(Currency.Types.Cash, 4, told.Add);
		Currency.Transaction.Curret = new Currency.Transaction(Currency.Types.Cash, 7, told.Add);
		action.eventType = Action_CurrencyTransaction.EventType.TransactionCancellation;
		Currency.Transaction.Curret = new Currency.Transaction(Currency.Types.Cash, 1, told.Add);

		Assert.Equal(new[] { true, false, false }, told);
		Assert.Equal(6, cash.total);
		Assert.Null(Currency.Transaction.Curret);
		Assert.Equal(3, closed.runs);
	}
}
