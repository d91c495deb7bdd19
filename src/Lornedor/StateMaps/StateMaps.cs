/*
 * Records, switches off and restores groups of Unity components on an object and its children.
 * Each Collection subclass wraps the components it finds at construction in Object adapters, and
 * each adapter reads and writes one enabled flag. That flag is enabled for renderers, colliders
 * and behaviours, not-kinematic for rigidbodies, and playing for particle systems. Map gathers
 * collections and forwards Save, Restore, Disable and Enable to every adapter. The usual order is
 * Save, then Disable, then Restore to put each component back as it was.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Lornedor.StateMaps{
	public class RenderersMap : Map.Collection
	{
		public RenderersMap(Renderer[] objects)
		{
			Add(objects);
		}
		
		public RenderersMap(MonoBehaviour behaviour)
		{
			// Components are collected once at construction, so ones added later are not covered;
			// GetComponentsInChildren also skips inactive children by default.
			Add(behaviour.GetComponentsInChildren<Renderer>());
		}
		
		private void Add(Renderer[] objects)
		{
			this.objects = new Object[objects.Length];

			for(int i = 0; i < objects.Length; i++)
			{
				this.objects[i] = new Object(objects[i]);
			}
		}

		public class Object : Map.Object
		{

			/// <summary>
			/// Static, so one setting covers every RenderersMap at once.
			/// </summary>
			public static LayerMask ignoreLayers = 0;
			
			protected Renderer obj;
			
			public Object(Renderer obj)
			{
				this.obj = obj;
			}
			
			public override bool enabled{
				get{
					if(ignoreLayers.HasLayer(obj.gameObject.layer))
						return false;
					
					// Particle renderers are left alone in both directions, so Restore never
					// changes them.
					if(obj is ParticleSystemRenderer)
						return false;
					
					return obj.enabled;
				}
				set{
					if(ignoreLayers.HasLayer(obj.gameObject.layer))
						return;
					
					if(obj is ParticleSystemRenderer)
						return;
					
					obj.enabled = value;
				}
			}
		}
	}
	
	
	
	public class RigidbodiesMap : Map.Collection
	{
		public RigidbodiesMap(Rigidbody[] objects)
		{
			Add(objects);
		}
		
		public RigidbodiesMap(MonoBehaviour behaviour)
		{
			Add(behaviour.GetComponentsInChildren<Rigidbody>());
		}
		
		private void Add(Rigidbody[] objects)
		{
			this.objects = new Object[objects.Length];

			for(int i = 0; i < objects.Length; i++)
			{
				this.objects[i] = new Object(objects[i]);
			}
		}

		public class Object : Map.Object
		{

			protected Rigidbody obj;
			
			public Object(Rigidbody obj)
			{
				this.obj = obj;
			}
			
			public override bool enabled{
				get{return !obj.isKinematic;}
				set{ 
					// Enabled means simulated, so true clears isKinematic and wakes the body at
					// once rather than leaving it asleep.
					obj.isKinematic = !value;
				
					if(!obj.isKinematic)
					{
						obj.WakeUp();
					}
				}
			}
		}
	}
	
	
	
	/// <summary>
	/// Groups colliders; disabling one takes it out of collision and trigger events.
	/// </summary>
	public class CollidersMap : Map.Collection
	{
		public CollidersMap(MonoBehaviour behaviour)
		{
			Add(behaviour.GetComponentsInChildren<Collider>());
		}
		
		private void Add(Collider[] objects)
		{
			this.objects = new Object[objects.Length];

			for(int i = 0; i < objects.Length; i++)
			{
				this.objects[i] = new Object(objects[i]);
			}
		}

		public class Object : Map.Object
		{

			protected Collider obj;
			
			public Object(Collider obj)
			{
				this.obj = obj;
			}
			
			public override bool enabled{
				get{return obj.enabled;}
				set{obj.enabled = value;}
			}
		}
	}
	
	
	
	/// <summary>
	/// Here "enabled" means the system is playing, so disabling stops its emission and enabling
	/// plays it again.
	/// </summary>
	public class ParticlesMap : Map.Collection
	{
		public ParticlesMap(MonoBehaviour behaviour)
		{
			Add(behaviour.GetComponentsInChildren<ParticleSystem>());
		}
		
		private void Add(ParticleSystem[] objects)
		{
			this.objects = new Object[objects.Length];

			for(int i = 0; i < objects.Length; i++)
			{
				this.objects[i] = new Object(objects[i]);
			}
		}

		public class Object : Map.Object
		{

			protected ParticleSystem obj;
			
			public Object(ParticleSystem obj)
			{
				this.obj = obj;
			}
			
			public override bool enabled{
				get{return obj.isPlaying;}
				set{
					if(value)
						obj.Play();
					else
						obj.Stop();
				}
			}
		}
	}
	
	
	
	/// <summary>
	/// Groups every MonoBehaviour on the object and its children, the one that builds the map
	/// included, so a disabled object runs no Update of its own until it is restored.
	/// </summary>
	public class BehavioursMap : Map.Collection
	{
		public BehavioursMap(MonoBehaviour behaviour)
		{
			Add(behaviour.GetComponentsInChildren<MonoBehaviour>());
		}
		
		private void Add(MonoBehaviour[] objects)
		{
			this.objects = new Object[objects.Length];

			for(int i = 0; i < objects.Length; i++)
			{
				this.objects[i] = new Object(objects[i]);
			}
		}

		public class Object : Map.Object
		{

			protected MonoBehaviour obj;
			
			public Object(MonoBehaviour obj)
			{
				this.obj = obj;
			}
			
			public override bool enabled{
				get{return obj.enabled;}
				set{obj.enabled = value;}
			}
		}
	}
	
	
	
	public class Map
	{

		protected List<Collection> collections = new List<Collection>();
		
		public Map()
		{
			
		}

		public void Save()
		{
			for(int i = 0; i < collections.Count; i++)
			{
				collections[i].SaveState();
			}
		}

		public void Restore()
		{
			for(int i = 0; i < collections.Count; i++)
			{
				collections[i].Restore();
			}
		}
		
		public void Disable()
		{
			for(int i = 0; i < collections.Count; i++)
			{
				collections[i].Disable();
			}
		}
		
		public void DisableMinimum()
		{
			for(int i = 0; i < collections.Count; i++)
			{
				// Colliders stay on here, so the object keeps taking part in collisions while
				// everything else is switched off.
				if(!(collections[i] is CollidersMap))
					collections[i].Disable();
			}
		}
		
		public void Enable()
		{
			for(int i = 0; i < collections.Count; i++)
			{
				collections[i].Enable();
			}
		}
		
		public void Add(Collection collection)
		{
			collections.Add(collection);
		}
		
		
		public abstract class Collection
		{

			/// <summary>
			/// Starts empty, so a collection that found no components loops over nothing.
			/// </summary>
			protected Object[] objects = new Object[0];
			
			protected Collection()
			{
			}
			
			public void SaveState()
			{
				for(int i = 0; i < objects.Length; i++)
				{
					objects[i].SaveState();
				}
			}

			public void Restore()
			{
				for(int i = 0; i < objects.Length; i++)
				{
					objects[i].Restore();
				}
			}
			
			public void Disable()
			{
				for(int i = 0; i < objects.Length; i++)
				{
					objects[i].Disable();
				}
			}
			
			public void Enable()
			{
				for(int i = 0; i < objects.Length; i++)
				{
					objects[i].Enable();
				}
			}
		}
		
		
		public abstract class Object
		{

			/// <summary>
			/// Holds false until SaveState runs, so calling Restore before any Save switches every
			/// component off.
			/// </summary>
			protected bool state;
			
			public abstract bool enabled{get;set;}
			
			protected Object()
			{
			}
			
			public void SaveState()
			{
				state = enabled;
			}
			
			public void Restore()
			{
				enabled = state;
			}
			
			public void Disable()
			{
				enabled = false;
			}
			
			public void Enable()
			{
				enabled = true;
			}
		}
	}
}
