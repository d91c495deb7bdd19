/*
 * Exercises the object pools in a test scene: a per-prefab cache filled from a CachedObject
 * prefab, the global cache keyed by a cached behaviour, and the registry of audio samples looked
 * up by name. Each test builds a prefab through Host and fills a pool. It then retrieves, restores
 * and returns copies while advancing frames, and checks which components are on, which holder
 * parents a copy and how the pool counts change.
 */
using System.Linq;
using Lornedor.Caches;
using UnityEngine;
using Xunit;

public class PoolTests : SceneTest
{
	/// <summary>
	/// Counts Update calls, so a test can tell whether a copy's behaviours ran in a frame.
	/// </summary>
	class Ticker : MonoBehaviour
	{
		public int updates;
		void Update() { updates++; }
	}

	class Pooled : CachedMonobehaviour
	{
		public int updates;
		void Update() { updates++; }
	}

	static Transform Parked(string asset)
	{
		// Single throws unless exactly one Transform named Inactive sits under a parent named for
		// the asset, so each test may build only one pool per asset name.
		return Object.FindObjectsOfType<Transform>().Single(t => t.name == "Inactive" && t.parent.name == asset);
	}

	[Fact]
	public void AnAssetCacheParksDisabledCopiesAndHandsThemOutRestored()
	{
		var prefab = Host.Prefab("Crate");
		var crate = prefab.AddComponent<CachedObject>();
		crate.cachedCount = 2;
		prefab.AddComponent<BoxCollider>();
		prefab.AddComponent<SphereCollider>().enabled = false;
		prefab.AddComponent<Renderer>();
		prefab.AddComponent<Rigidbody>();
		prefab.AddComponent<Ticker>();
		crate.Precache();

		var parked = Parked("Crate");
		Assert.Equal(new[] { "Crate 001", "Crate 002" }, parked.Cast<Transform>().Select(t => t.name));
		var copy = (CachedObject)crate.Retrieve();
		Assert.Equal("Crate 001", copy.name);
		Assert.Equal("Active", copy.transform.parent.name);
		// A retrieved copy comes out with its collider, renderer and behaviour off and its
		// rigidbody kinematic, and stays that way until Restore.
		Assert.False(copy.collider.enabled || copy.GetComponent<Renderer>().enabled || copy.GetComponent<Ticker>().enabled);
		Assert.True(copy.rigidbody.isKinematic);

		copy.Restore();
		Host.Frames(2);
		// Restore brings back each component's prefab state rather than switching everything on.
		// The sphere collider that was off in the prefab stays off, and the rigidbody is no longer
		// kinematic.
		Assert.Equal(new[] { true, false, true, false }, new[] { copy.collider.enabled, copy.GetComponent<SphereCollider>().enabled, copy.GetComponent<Renderer>().enabled, copy.rigidbody.isKinematic });
		Assert.Equal(2, copy.GetComponent<Ticker>().updates);
		// Only the prefab's cache hands out copies; asking a copy gives null.
		Assert.Null(copy.Retrieve());

		copy.Return();
		Host.Frame();
		Assert.Equal(parked, copy.transform.parent);
		// The count stays at 2 after the frame that follows Return, so a parked copy's behaviours
		// do not update.
		Assert.Equal(2, copy.GetComponent<Ticker>().updates);
		// Returned copies go to the back of the queue: 002 comes first, then the returned 001, and
		// the empty pool then makes a new copy, 003.
		Assert.Equal(new[] { "Crate 002", "Crate 001", "Crate 003" }, Enumerable.Range(0, 3).Select(i => crate.Retrieve().name));
	}

	[Fact]
	public void TheGlobalCacheParksCachedBehavioursThroughTheirStateModel()
	{
		// Set before Submit, so the global cache fills the new pool with two copies.
		GlobalAssetCache.CacheCount = 2;
		var prefab = Host.Prefab("Ball");
		var ball = prefab.AddComponent<Pooled>();
		prefab.AddComponent<SphereCollider>();
		prefab.AddComponent<ParticleSystem>().Play();
		GlobalAssetCache.Submit(ball);
		var cache = GlobalAssetCache.Find(ball);
		Assert.Equal(2, Parked("Ball").Cast<Transform>().Count());

		var copy = (Pooled)GlobalAssetCache.Retrieve(ball);
		// size counts every copy, active those handed out and inactive those parked.
		Assert.Equal(new[] { 2, 1, 1 }, new[] { cache.size, cache.active, cache.inactive });
		Assert.False(copy.collider.enabled || copy.GetComponent<ParticleSystem>().isPlaying || copy.enabled);
		// Setting isEnabled turns the collider, the particle system and the behaviour back on
		// within the next frame.
		copy.isEnabled = true;
		Host.Frame();
		Assert.True(copy.collider.enabled && copy.GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal(1, copy.updates);

		int cached = 0;
		copy.event_OnCached.Subscribe(() => cached++);
		copy.ReturnToCache();
		// A second return of a parked copy leaves the counts unchanged, but event_OnCached still
		// fires on each call, so cached ends at 2.
		copy.ReturnToCache();
		Host.Frame();
		Assert.Equal(new[] { 2, 0, 2 }, new[] { cache.size, cache.active, cache.inactive });
		Assert.Equal(new[] { 1, 2 }, new[] { copy.updates, cached });
		Assert.False(copy.collider.enabled);
	}

	[Fact]
	public void AnAudioSamplePlaysEachSampleOfItsNameUntilItIsDestroyed()
	{
		AudioSource Sample(string name)
		{
			var sample = new GameObject(name);
			sample.AddComponent<AudioSample>();
			var source = new GameObject("Source");
			source.transform.parent = sample.transform;
			return source.AddComponent<AudioSource>();
		}
		var first = Sample("Shot");
		var second = Sample("Shot");
		var other = Sample("Reload");

		AudioSample.Find("Shot").Publish();
		// Destroy takes effect at the end of the frame, so a frame is run before the second
		// Publish.
		Object.Destroy(second.transform.parent.gameObject);
		Host.Frame();
		AudioSample.Find("Shot").Publish();
		// The first sample played on both publishes, the destroyed one only on the first, and the
		// sample of the other name never.
		Assert.Equal(new[] { 2, 1, 0 }, new[] { first.playedOneShots, second.playedOneShots, other.playedOneShots });
	}
}
