/*
 * Keeps one persistent integer balance per currency kind, each stored in PlayerPrefs under the
 * kind's enum name and announced through its change subscription. A static constructor builds one
 * instance for every enum value up front, so Find is only a table lookup. Transaction holds a cost
 * against one currency. A single static current transaction can be confirmed or cancelled from
 * elsewhere, and Confirm deducts only when the balance covers the cost. Balance changes made
 * through the total setter are clamped at zero, saved and published.
 */
using UnityEngine;
using System.Collections.Generic;
using Lornedor.StateMaps;
using Lornedor;
using Lornedor.Timers;

public class Currency
{
	public enum Types
	{
		Cash,
		Ears
	}

	static Dictionary<Types, Currency> _Table = new Dictionary<Types, Currency>();

	public Types type;
	
	int _total;
	
	public Subscription event_TotoalChanged = new Subscription();

	public Currency(Types type)
	{
		this.type = type;

		DatabaseRestore();
	}

	static Currency()
	{
		Types[] types = System.Enum.GetValues(typeof(Types)) as Types[];
		
		foreach (Types type in types) {
			// Each constructor call restores the saved balance at once, so the table holds loaded
			// values before any Find.
			_Table.Add(type, new Currency(type));
		}
	}

	public static Currency Find(Types type)
	{
		Currency currency = null;
		_Table.TryGetValue(type, out currency);

		return currency;
	}

	public class Transaction
	{

		public Types type;
		public int cost;
		public System.Action<bool> eventComplete;

		Currency currency;

		public string error = string.Empty;

		public Transaction(Types type, int cost, System.Action<bool> eventComplete)
		{
			this.type = type;
			this.cost = cost;
			this.eventComplete = eventComplete;

			// The currency is looked up once here, so Confirm always charges the balance that was
			// current when the transaction was built.
			currency = Currency.Find(type);
		}




		static Transaction _Curret = null;

		public static Subscription Event_CurrentChanged = new Subscription();

		public static Transaction Curret
		{
			get
			{
				return _Curret;
			}
			set
			{
				// Publishes only on a real change, so assigning the same transaction again is
				// silent.
				if(_Curret == value)
					return;

				_Curret = value;
				Event_CurrentChanged.Publish();
			}
		}

		public static void CurrentComfirm()
		{
			if(Curret == null) return;

			if(!Curret.Confirm()){
			
			}

			// Cleared whether Confirm passed or failed; a failure is reported only through
			// eventComplete and error.
			Curret = null;
		}

		public static void CurrentCancel()
		{
			if(Curret == null) return;
			
			Curret.Cancel();

			Curret = null;
		}





		public bool Confirm()
		{
			bool passed = false;

			// Example: with a balance of 10, a cost of 15 fails, the balance stays 10 and the
			// callback gets false; a cost of 10 passes and leaves 0.
			if(currency.total >= cost){
				currency.total -= cost;
				passed = true;
			}
			else{
				error = "Not enough to purchase";
			}

			if(eventComplete != null)
				eventComplete(passed);

			return passed;
		}

		public void Cancel()
		{
			if(eventComplete != null)
				eventComplete(false);
		}

	}


	void DatabaseSave()
	{
		PlayerPrefs.SetInt(type.ToString(), _total);
	}

	void DatabaseRestore()
	{
		total = PlayerPrefs.GetInt(type.ToString(), 0);
	}



	public int total{
		get{return _total;}
		set{
			if(_total == value)
				return;
			
			if(_total < 0 && value <= 0)
				return;
			
			_total = value;

			// Negative results clamp to zero before saving, so a balance of 5 minus 8 stores 0.
			if(_total < 0)
				_total = 0;

			DatabaseSave();
			
			event_TotoalChanged.Publish();
		}
	}
	
}
