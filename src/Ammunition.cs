/*
 * Keeps one shared Ammunition counter for each Types value, all created by the static constructor,
 * so Find returns the same instance to every caller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Ammunition {
	public enum Types { StockPile, StockPileMax, ClipSize, ClipSizeMax }
	private static Dictionary<Types, Ammunition> _Table	= new Dictionary<Ammunition.Types, Ammunition>( );
	public Types type				                    = Ammunition.Types.ClipSize;
	private int _total;

	public Ammunition( Types type ) { this.type = type; }

	static Ammunition( ) {
		Types[] types = (Types[])Enum.GetValues( typeof(Types) );
		foreach( Types t in types ) {
			_Table.Add( t, new Ammunition( t ) );
		}
	}
	
	public Subscription event_TotoalChanged	= new Subscription( );
	public	int total {
		get { return _total;}
		set {
			// Equal assignments return early, so event_TotoalChanged fires only when the total
			// actually changes.
			if( _total == value ) { return; }
			_total	= value;
			event_TotoalChanged.Publish( );
		}
	}

	public static Ammunition Find( Types type ) {
		Ammunition data	= null;
			// Every declared enum value was added, so data stays null only for an out-of-range
			// Types value.
			_Table.TryGetValue( type, out data );
		return( data );
	}
}
