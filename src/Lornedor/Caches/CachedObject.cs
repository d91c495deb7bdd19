using UnityEngine;
using Lornedor.StateMaps;



namespace Lornedor.Caches
{
  [AddComponentMenu("Lornedor/Asset Cache/Object")]
  public class CachedObject : CachedAsset
  {
    // StateMap
    Map stateMap = new Map();

    // Events
    public Event event_OnRestore = new Event();

    //-----------------------------------------------------------------------------------------------------// Cached Object
    private void Awake() { eCachedBehaviour_Awake(); }
    protected void eCachedBehaviour_Awake()
    {
      //? Cache possible collider states
      stateMap.Add(new CollidersMap(this));

      //? Cache possible renderer states
      stateMap.Add(new RenderersMap(this));

      //? Cache possible particle states
      stateMap.Add(new ParticlesMap(this));

      //? Cache possible rigidbody states
      stateMap.Add(new RigidbodiesMap(this));

      //? Cache possible behaviour states
      stateMap.Add(new BehavioursMap(this));

      //? Save collection of state data
      stateMap.Save();

      //? Call parents code
      eCachedAsset_Awake();

      // Subscribed after the base Awake, so copies parked during that Awake do not run this
      // handler.
      event_OnCache.Subscribe(Delegate_OnCache);
    }

    protected virtual void OnCached() { }
    private void Delegate_OnCache()
    {
      OnCached();
      // OnCached runs while the object is still in its live state, before the mapped components
      // are disabled.
      stateMap.Disable();
    }
    //-----------------------------------------------------------------------/ End              Cached Object
    //-----------------------------------------------------------------------------------------------------// Operations
    public void Restore()
    {
      // Restore fires OnRestore after the state is back, so listeners see the restored components.
      stateMap.Restore();
      
      event_OnRestore.Trigger();
    }

    public void Disable()
    {
      stateMap.DisableMinimum();
    }
    //-----------------------------------------------------------------------/ End                  Operations
  }
}
