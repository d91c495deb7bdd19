/*
 * Pools instances of assets so they can be reused instead of made each time. One GlobalAssetCache,
 * found in the scene or created on first use, keeps one Cache per prefab. Each Cache prebuilds
 * CacheCount instances and parks them under an Inactive holder. Retrieve hands out a parked
 * instance, or makes a new one, and moves it under Active; Return parks it again. StateModel
 * saves, disables and restores the state of an object's components.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

[AddComponentMenu( "Scripts/GlobalAssetCache" )]
public class GlobalAssetCache : EnhancedMonobehaviour {
	/// <summary>
	/// Read only when a Cache is built, so a change affects only caches created afterwards.
	/// </summary>
	public static int CacheCount = 5;
	
	public interface Asset {
		Transform Transform { get; }
		string name { get; }
		
		bool isCached { set; }
		void ReturnToCache();

		Cache cache { set; }
		
		Asset instantiatedAsset { get; }
	}
	
	public class Holders {
		Transform transform;
		public Transform active;
		public Transform inactive;
		
		public Holders( Transform parent, string name ) {
			// Builds parent/name/Active and parent/name/Inactive, and instances move between the
			// two.
			transform = parent.CreateChild( name );
			active = transform.CreateChild("Active");
			inactive = transform.CreateChild("Inactive");
		}
	}
	
	public class Cache {
		Asset prefab;
		
		/// <summary>
		/// Counts every instance this cache has made, whether parked or handed out.
		/// </summary>
		int _total;
		public int size { get { return _total; } }
		
		Queue<Asset> _inactive = new Queue<Asset>();
		public int active { get { return _active.Count; } }
		
		List<Asset> _active = new List<Asset>();
		public int inactive { get { return _inactive.Count; } }
		
		Holders holders;
		
		public Cache( Asset prefab, Transform parent ) {
			this.prefab = prefab;
			
			// setup holders
			this.holders = new Holders( parent, prefab.name );
			
			// prepare a few prebuilts for use
			for( int i = 0; i < CacheCount; i++ ) Return( instantiatedPrefab );
		}
		
		Asset instantiatedPrefab {
			get {
				// produce a new instance
				_total++;
				Asset temp = prefab.instantiatedAsset;
				temp.cache = this;
				temp.isCached = false;
				_active.Add( temp );
				return temp;
			}
		}

		public void Return( Asset thisAsset ) {
			_active.Remove( thisAsset );
			
			thisAsset.isCached = true;
			thisAsset.Transform.parent = holders.inactive;
			thisAsset.Transform.ResetLocalSpatial();
			
			// The check stops an instance returned twice from being queued twice and then handed
			// to two callers.
			if ( ! _inactive.Contains( thisAsset ) ) _inactive.Enqueue( thisAsset );
		}
		
		public Asset Retrieve() {
			Asset result = null;

			// reuse a prebuilt if one is available
			if ( _inactive.Count > 0 ) result = _inactive.Dequeue();
			
			// create new
			if ( result == null ) result = instantiatedPrefab;

			// also a simple compatibility check
			if ( result != null ) {
				result.isCached = false;
				result.Transform.parent = holders.active;
				// A newly made instance is already in _active, so the check keeps it from being
				// listed twice.
				if ( ! _active.Contains( result ) ) _active.Add( result );
			}
			
			return result;
		}
	}
	
	/// <summary>
	/// The object's colliders, renderers, particles, rigidbodies and behaviours. isEnabled false
	/// disables them all and keeps the saved state; true puts that state back, as Restore does.
	/// </summary>
	public class StateModel {
		Lornedor.StateMaps.Map map = new Lornedor.StateMaps.Map();
		
		public void Init( MonoBehaviour behaviour ) {
			map.Add( new Lornedor.StateMaps.CollidersMap( behaviour ) );
			map.Add( new Lornedor.StateMaps.RenderersMap( behaviour ) );
			map.Add( new Lornedor.StateMaps.ParticlesMap( behaviour ) );
			map.Add( new Lornedor.StateMaps.RigidbodiesMap( behaviour ) );
			map.Add( new Lornedor.StateMaps.BehavioursMap( behaviour ) );
		}
		
		public void Save() { map.Save(); }
		public void Restore() { map.Restore(); }
		public bool isEnabled { set { if ( value ) map.Restore(); else map.Disable(); } }
	}
	
	static GlobalAssetCache _Instance;
	static GlobalAssetCache Instance { 
		get {
			if (_Instance != null ) return _Instance;
			// A component already in the scene is reused before a new object is made for it.
			_Instance = GameObject.FindObjectOfType( typeof(GlobalAssetCache) ) as GlobalAssetCache;
			if ( _Instance == null ) _Instance = new GameObject( "Global Cache" ).AddComponent<GlobalAssetCache>();
			
			return _Instance;
		} 
	}

	/// <summary>
	/// Keyed by the prefab passed in, not by its instances.
	/// </summary>
	Dictionary<Asset, Cache> cacheTable = new Dictionary<Asset, Cache>();
	
	public static void Submit( Asset thisAsset ) {
		// Creates and prewarms the cache for this prefab if it has none yet; otherwise it does
		// nothing.
		Find(thisAsset);
	}
	
	public static Cache Find( Asset thisAsset ) {
		Cache result = null;
		Instance.cacheTable.TryGetValue( thisAsset, out result );
		
		if ( result == null ) {
			result = new Cache( thisAsset, Instance.Transform );
			Instance.cacheTable.Add( thisAsset, result );
		}
		
		return result;
	}
	
	public static Asset Retrieve( Asset thisAsset ) {
		Cache cache = Find( thisAsset );
		if ( cache == null ) return null;
		return cache.Retrieve();
	}
	
	void Awake() {
		// protect instance accross multiple game objects
		DontDestroyOnLoad( this );
		
		// initialize position
		Transform.position = Vector3.up * 1000f;
	}
}
