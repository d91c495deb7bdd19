/*
 * Component marking an object that AssetCache can pool. The prefab reference asks AssetCache for
 * copies through Precache and Retrieve, while a copy linked to its Cache by SetCache goes back
 * through Return. SetCache tells the two apart, and Precache and Retrieve do nothing on a copy.
 */
using UnityEngine;



namespace Lornedor.Caches
{
  [AddComponentMenu("Lornedor/Asset Cache/Asset")]
  public class CachedAsset : eMonobehaviour
  {
    // Events
    public Event event_OnCache = new Event();

    // Cache
    private AssetCache.Cache cache;

    // Meta
    private bool _sceneObject = false;
    public bool autoCache = false;
    [System.NonSerialized] public bool autoCached = false;

    // Cache - Settings
    public int cachedCount = 1;

    // State Data
    private bool _isPrefabReference = true;
    public bool isPrefabReference { get { return _isPrefabReference; } }

    //-----------------------------------------------------------------------------------------------------// Cached Block
    private void Awake() { eCachedAsset_Awake(); }
    protected void eCachedAsset_Awake()
    {
      // Only Awake sets this, so scneObject reports whether the object has awoken; Cache reads it
      // to switch the prefab on around Instantiate.
      _sceneObject = true;
      eMonobehaviour_Awake();

      // Add actions
      if (autoCache)
      {
        // With autoCache set, a scene prefab registers its Cache, and so its cachedCount copies,
        // as soon as it wakes.
        autoCached = true; Precache();
      }
    }
    //-----------------------------------------------------------------------/ End                      Cached Block
    //-----------------------------------------------------------------------------------------------------// Meta
    public bool scneObject { get { return _sceneObject; } }
    //-----------------------------------------------------------------------/ End                      Meta
    //-----------------------------------------------------------------------------------------------------// Cache Operations
    public void Precache()
    {
      if (!_isPrefabReference) { return; }

      AssetCache.Precache(this);
    }

    public void Return()
    {
      if(cache == null) {  return; }
      
      cache.Return(this);
    }

    public void SetCache(AssetCache.Cache cache)
    {
      this.cache = cache;
      _isPrefabReference = false;
    }

    public CachedAsset Retrieve()
    {
      if (!_isPrefabReference) { return null; }

      return AssetCache.Retrieve(this);
    }
    //-----------------------------------------------------------------------/ End             Cache Operations
  }
}
