/*
 * Pools copies of CachedAsset prefabs so they can be reused instead of instantiated each time. A
 * single AssetCache object, found in the scene or created on first use, keeps one Cache per prefab
 * in cacheTable. Each Cache holds a FIFO queue of spare copies and parents them under "Active" or
 * "Inactive" transforms made by Holders. Retrieve takes a queued copy or instantiates a new one,
 * and Cache.Return queues a copy again and fires its event_OnCache. The first lookup for a prefab
 * builds its Cache and pre-creates cachedCount copies.
 */
using UnityEngine;
using System.Collections.Generic;



namespace Lornedor.Caches
{
  [AddComponentMenu("Lornedor/Asset Cache/Cache")]
  public class AssetCache : eMonobehaviour
  {
    public Dictionary<CachedAsset, Cache> cacheTable = new Dictionary<CachedAsset, Cache>();

    //-----------------------------------------------------------------------------------------------------// AssetCache
    private void Awake() { eAssetCache_Awake(); }
    protected void eAssetCache_Awake()
    {
      eMonobehaviour_Awake();

      // Don't want to destroy our instance
      DontDestroyOnLoad(this);

      // Try to move Instance far away to prevent any accidental collision with other objects
      Transform.position = Vector3.up * 1000;
    }
    //-----------------------------------------------------------------------/ End                         AssetCache
    //-----------------------------------------------------------------------------------------------------// Instance
    private static AssetCache _Instance = null;
    private static AssetCache Instance
    {
      get
      {
        if (_Instance != null) { return _Instance; }

        // The instance is looked up once and stored. A new GameObject is created only when none
        // exists in the scene, and AddComponent runs its Awake at once.
        _Instance = FindObjectOfType(typeof(AssetCache)) as AssetCache;
        if (_Instance == null) { _Instance = new GameObject("Asset Cache").AddComponent<AssetCache>(); }

        return _Instance;
      }
    }
    //-----------------------------------------------------------------------/ End                        Instance
    //-----------------------------------------------------------------------------------------------------// Manage Caches
    public static void Precache(CachedAsset prefab) { Instance._Find(prefab); }
    /// <summary>
    /// Adopts the given object itself as a pooled copy: it gets the Cache keyed by itself, stops
    /// counting as a prefab reference through SetCache, and is queued at once.
    /// </summary>
    public static void CacheInstanced(CachedAsset prefab)
    {
      var cache = Instance._Find(prefab);
      prefab.SetCache(cache);
      prefab.Return();
    }

    private Cache _Find(CachedAsset prefab)
    {
      Cache cache = null;

      // TryGetValue leaves cache null when the prefab has no entry, so the first request for a
      // prefab creates and registers its Cache.
      cacheTable.TryGetValue(prefab, out cache);
      if (cache == null)
      {
        cache = new Cache(prefab, Transform);
        cacheTable.Add(prefab, cache);
      }

      return cache;
    }
    //-----------------------------------------------------------------------/ End                   Manage Caches
    //-----------------------------------------------------------------------------------------------------// Access Caches
    public static CachedAsset Retrieve(CachedAsset prefab) { return Instance._Retrieve(prefab); }

    private CachedAsset _Retrieve(CachedAsset prefab)
    {
      var cache = _Find(prefab);
      return cache.Retrieve();
    }
    //-----------------------------------------------------------------------/ End                  Access Caches
    //-----------------------------------------------------------------------------------------------------// Cache
    public class Cache
    {
      private CachedAsset prefab;
      private Holders holders;
      private int copyIndex = 1;
      private Queue<CachedAsset> queue = new Queue<CachedAsset>();

      //-----------------------------------------------------------------------------------------------------// Cache
      public Cache(CachedAsset prefab, Transform parent)
      {
        this.prefab = prefab;
        // Cleared before any copies are made, so clones, which run Awake while still counting as
        // prefab references, do not precache themselves and start caches of their own.
        this.prefab.autoCache = false;

        holders = new Holders(parent, prefab.name);
        // Example: cachedCount 3 makes copies 001 to 003, each sent straight through Return into
        // the queue; a count of 0 or less makes none.
        for (int ii = 0; ii < prefab.cachedCount; ii++) { Return(instantiatedPrefab); }
      }
      //-----------------------------------------------------------------------/ End                        Cache
      //-----------------------------------------------------------------------------------------------------// New Instance
      private CachedAsset instantiatedPrefab
      {
        get
        {
          CachedAsset cachedAsset = null;

          // For an object whose Awake has run, the prefab is switched on just for Instantiate so
          // the clone starts active, then switched off again, which leaves the prefab inactive
          // afterwards.
          if (prefab.scneObject) { prefab.gameObject.SetActive(true); }
          cachedAsset = Instantiate(prefab) as CachedAsset;
          if (prefab.scneObject) { prefab.gameObject.SetActive(false); }

          // Names count up per Cache from 1: a prefab named "Crate" gives "Crate 001", then "Crate
          // 002"; past 999 PadLeft does not trim, giving "Crate 1000".
          cachedAsset.name = prefab.name + " " + (copyIndex++).ToString().PadLeft(3, '0');
          cachedAsset.SetCache(this);
          cachedAsset.Transform.parent = holders.active;

          return cachedAsset;
        }
      }
      //-----------------------------------------------------------------------/ End                   New Instance
      //-----------------------------------------------------------------------------------------------------// Manage Blocks
      public void Return(CachedAsset thisAsset)
      {
        // Move prefab copy behind the scenes
        thisAsset.Transform.parent = holders.inactive;
        // Return only reparents, resets, queues and fires event_OnCache; further work, such as
        // CachedObject disabling its state map, comes from subscribers.
        thisAsset.Transform.ResetLocalSpatial();

        // Add prefab copy to cache stack
        queue.Enqueue(thisAsset);

        // Trigger Cache.Event.OnCache
        thisAsset.event_OnCache.Trigger();
      }

      public CachedAsset Retrieve()
      {
        // Attempt to retrieve a prefab copy from the cache stack
        CachedAsset cachedAsset = null;
        // Copies are reused in the order they were returned, oldest first.
        if (queue.Count > 0) { cachedAsset = queue.Dequeue(); }

        // If no prefab copy was found, then instantiate a new copy
        if (cachedAsset == null) { cachedAsset = instantiatedPrefab; }

        // If a prefab copy exists, move it in front of the scenes
        if (cachedAsset != null) { cachedAsset.Transform.parent = holders.active; }

        return cachedAsset;
      }
      //-----------------------------------------------------------------------/ End                  Manage Blocks
    }
    //-----------------------------------------------------------------------/ End                          Cache
    //-----------------------------------------------------------------------------------------------------// Holders
    public class Holders
    {
      private Transform transform;
      public Transform active;
      public Transform inactive;

      //-----------------------------------------------------------------------------------------------------// Holders
      public Holders(Transform parent, string name)
      {
        // Builds, under the AssetCache transform, one child named after the prefab that holds
        // "Active" and "Inactive" children.
        transform = parent.CreateChild(name);
        active = transform.CreateChild("Active");
        inactive = transform.CreateChild("Inactive");
      }
      //-----------------------------------------------------------------------/ End                       Holders
    }
    //-----------------------------------------------------------------------/ End                       Holders
  }
}
