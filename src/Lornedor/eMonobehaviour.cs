/*
 * Base MonoBehaviour that stores shortcuts to its own Transform, Rigidbody, AudioSource and
 * Collider. It also collects colliders, renderers and rigidbodies from itself and its children, so
 * isEnabled can switch them all at once. Subclasses that declare their own Awake call
 * eMonobehaviour_Awake from it, as AssetCache and CachedAsset do.
 */
using System;
using UnityEngine;

namespace Lornedor
{
	public abstract class eMonobehaviour : MonoBehaviour
	{
		// Content
		[NonSerialized] public Transform Transform;
		[NonSerialized] public Rigidbody Rigidbody;
		[NonSerialized] public UnityEngine.AudioSource AudioSource;
		[NonSerialized] public Collider Collider;
		
		// Collections
		public ColliderCollection colliders = new ColliderCollection();
		public RendererCollection renderers = new RendererCollection();	
		public RigidbodyCollection rigidbodies = new RigidbodyCollection();



		private void Awake() { eMonobehaviour_Awake(); }

		protected void eMonobehaviour_Awake()
		{
			Transform = this.transform;
			Rigidbody = this.rigidbody;
			AudioSource = this.audio;
			Collider = this.collider;
			
			// The collections are filled once here. Components added later, or on children that
			// are inactive at that moment, are left out, since GetComponentsInChildren skips
			// inactive objects by default.
			colliders.Find(this);
			renderers.Find(this);
			rigidbodies.Find(this);
		}

		public virtual bool isEnabled
		{
			set
								{
				colliders.enabled = value;
				renderers.enabled = value;
				rigidbodies.enabled = value;
			}
		}



		// Component Designations
		public abstract class ComponentCollection
		{
			public abstract void Find(MonoBehaviour behaviour);
			public abstract bool enabled { set; }
		}
		
		public class ColliderCollection : ComponentCollection
		{
			public Collider[] objects = new Collider[0];
			
			#region Collection
						public override void Find(MonoBehaviour behaviour) { objects = behaviour.GetComponentsInChildren<Collider>(); }
			#endregion
			
			#region Properties
			public override bool enabled
			{
				set
								{
					foreach (var item in objects) { item.enabled = value; }
				}
			}
			#endregion
		}
		
		public class RendererCollection : ComponentCollection
		{
			public Renderer[] objects = new Renderer[0];
			
			#region Collection
						public override void Find(MonoBehaviour behaviour) { objects = behaviour.GetComponentsInChildren<Renderer>(); }
			#endregion
			
			#region Properties
			public override bool enabled
			{
				set
								{
					foreach (var item in objects) { item.enabled = value; }
				}
			}
			#endregion
		}
		
		public class RigidbodyCollection : ComponentCollection
		{
			public Rigidbody[] objects = new Rigidbody[0];
			
			#region Collection
						public override void Find(MonoBehaviour behaviour) { objects = behaviour.GetComponentsInChildren<Rigidbody>(); }
			#endregion
			
			#region Properties
			public override bool enabled
			{
				set
								{
					// Rigidbodies have no enabled flag: turning off makes them kinematic so
					// physics no longer moves them, and turning on makes them non-kinematic again.
					foreach (var item in objects) { item.isKinematic = !value; }
				}
			}
			#endregion
		}
	}
}
