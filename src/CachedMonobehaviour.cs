/*
 * Base for pooled components. Awake initializes and saves a StateModel. Enabling restores that
 * saved state and publishes event_OnEnable, while disabling or marking as cached turns the model
 * off and publishes the matching events. ReturnToCache hands the component back to the assigned
 * Cache, and instantiatedAsset clones it for the Asset interface.
 */
using UnityEngine;
using static GlobalAssetCache;

[ AddComponentMenu( "Scripts/CachedMonobehaviour" ) ]
public abstract class CachedMonobehaviour : EnhancedMonobehaviour, Asset {

	private Cache _cache		= null;
	protected StateModel stateModel = new StateModel( );

	private bool _isEnabled = true;
	public bool isEnabled {
		get { return _isEnabled; }
		set {
			// The field is updated before the hooks run, so handlers that read isEnabled see the
			// new value. There is no equality check, so every assignment runs the hooks and
			// publishes again.
			_isEnabled = value;
			if( _isEnabled ) {
				stateModel.Restore( );
				CachedMonobehaviour_OnEnable( );
				event_OnEnable.Publish( );
			} else {
				stateModel.isEnabled = false;
				CachedMonobehaviour_OnDisable( );
				event_OnDisable.Publish( );
			}
		}
	}
	public bool isCached {
		set {
			// Assigning false is ignored. Assigning true disables the component, then publishes
			// event_OnCached after event_OnDisable.
			if( !value ) { return; }
			isEnabled = false;
			event_OnCached.Publish( );
		}
	}

	// events
	public Subscription event_OnEnable		= new Subscription( );
	public Subscription event_OnDisable		= new Subscription( );
	public Subscription event_OnCached		= new Subscription( );

	// references
	public Cache cache {
		set { _cache = value; }
	}

	// standard overrides / initilizations
	protected			void	CachedMonobehaviourAwake		( ) {
			stateModel.Init( this );
			// Save runs right after Init, so later Restore calls return to the Awake-time state.
			stateModel.Save( );
	}
	private				void	Awake							( ) {
			CachedMonobehaviourAwake( );
	}
	protected virtual	void	CachedMonobehaviour_OnEnable	( ) { }
	protected virtual	void	CachedMonobehaviour_OnDisable	( ) { }

	// gameside functions
	public void ReturnToCache ( ) { if( _cache == null ) { return; } _cache.Return( this ); }

	// engineside callbacks
	public Asset instantiatedAsset { get { return Instantiate( this ) as CachedMonobehaviour; } }
	Transform Asset.Transform		{ get { return Transform; } }
	string Asset.name				{ get { return name; } }

}
