/*
 * Plays named tweens of one transform's position, rotation and scale, set up in the inspector.
 * Execute picks a configuration by name, cancels whatever delay or tween this component was
 * running, and asks TimerDaemon to wait out the delay on the configuration's time layer. Begin
 * then captures the start and end poses, starts a timer for the configured duration and plays the
 * optional clip. Interpolate applies each timer step to the target.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Lornedor;
using Lornedor.Timers;

namespace Lornedor
{
	[AddComponentMenu("Lornedor/Tween/Simple Tween")]
	public class SimpleTween : MonoBehaviour {

		[Serializable]
		public class NamedConfiguration
		{

			public string name = "Default";
			
			public int layer;
			public float delay;
			public float duration;

			public Interpolation interpolation = new Interpolation();
			public AudioClip audioClip;
			public Space space = Space.Self;

			public Vector3 pS = Vector3.zero;
			public Vector3 pE = Vector3.zero;

			public Vector3 sS = Vector3.one;
			public Vector3 sE = Vector3.one;
			
			public Quaternion rS = Quaternion.identity;
			public Quaternion rE = Quaternion.identity;

			public bool dS = true, dE = false;
			public bool eS = false, eE = false;

			/// <summary>
			/// Builds a new Interpolation from the type, so the copy does not share that instance
			/// with the original.
			/// </summary>
			public NamedConfiguration Copy()
			{
				return new NamedConfiguration(){
					name = this.name,
					delay = this.delay,
					duration = this.duration,
					interpolation = new Interpolation(this.interpolation.type),
					audioClip = this.audioClip,
					space = this.space,
					pS = this.pS,
					pE = this.pE,
					rS = this.rS,
					rE = this.rE,
					sS = this.sS,
					sE = this.sE,
					dS = this.dS,
					dE = this.dE,
					layer = this.layer,
					eS = this.eS,
					eE = this.eE,
				};
			}
			
			/// <summary>
			/// Scale always uses localScale whatever the space, and rotation goes through
			/// Quaternion.Lerp.
			/// </summary>
			public void Interpolate(Transform t, float d)
			{
				switch(space)
				{
					
				case Space.Self:
					d = interpolation.Evaluate01(d);
					t.localPosition = Vector3.Lerp(pS, pE, d);
					t.localScale = Vector3.Lerp(sS, sE, d);
					t.localRotation = Quaternion.Lerp(rS, rE, d);
					break;
					
				case Space.World:
					d = interpolation.Evaluate01(d);
					t.position = Vector3.Lerp(pS, pE, d);
					t.localScale = Vector3.Lerp(sS, sE, d);
					t.rotation = Quaternion.Lerp(rS, rE, d);
					break;
				}
			}

			public void SetPoints(Transform t)
			{
				// The end is taken first. With dE true and dS false, the current pose becomes the
				// end and the transform jumps to the stored start: an object at the origin with pS
				// at (0,5,0) snaps up and then tweens back down.
				if(dE)
					SetPoints(t, 1);
				
				if(dS)
					SetPoints(t, 0);
				else
					Interpolate(t, 0);
			}
	
			/// <summary>
			/// A d of 0 fills the start fields; any other value fills the end fields.
			/// </summary>
			public void SetPoints(Transform t, int d)
			{
				Vector3 p = Vector3.zero;
				Vector3 s = Vector3.zero;
				Quaternion r = Quaternion.identity;
				
				switch(space)
				{
					
				case Space.Self:
					p = t.localPosition;
					s = t.localScale;
					r = t.localRotation;
					break;
				
				case Space.World:
					p = t.position;
					s = t.localScale;
					r = t.rotation;
					break;
				}
				
				switch(d)
				{
				case 0:
					pS = p;
					rS = r;
					sS = s;
					break;

				default:
					pE = p;
					rE = r;
					sE = s;
					break;
				}
			}
		}
		
		NamedConfiguration currentConfiguration;

		public int eConfigIndex;
		public List<NamedConfiguration> configurations = new List<NamedConfiguration>();
		
		public bool eEdit = true;
		
		private TimerDaemon.TimerAgent timerAgent; 

		public bool useParent = false;

		private AudioSource audioSource;

		void Awake()
		{
			// This may stay null; Execute adds an AudioSource only when a configuration has a
			// clip.
			audioSource = audio;
		}

		public NamedConfiguration Find(string name)
		{
			for (int i = 0; i < configurations.Count; i++) {
				if(configurations[i].name == name)
					return configurations[i];
			}

			return null;
		}

		public void Execute(string name)
		{
			NamedConfiguration config = Find(name);
			
			// An unknown name leaves any running tween untouched; for duplicate names, the first
			// match wins.
			if(config == null)
				return;

			if(timerAgent != null)
			{
				timerAgent.Cancel();
				timerAgent = null;
			}
		
			currentConfiguration = config;

			if(currentConfiguration.audioClip != null && audioSource == null)
			{
				audioSource = gameObject.AddComponent<AudioSource>();
			}

			// First waits out the delay on the configured time layer, then Begin starts the actual
			// tween. A delay already over runs Begin at once, which keeps the tween's agent.
			TimerDaemon.TimerAgent delayAgent = TimerDaemon.Begin(new Timer(currentConfiguration.delay, TimeLayer.Layer(currentConfiguration.layer)), Begin);
			// Otherwise the pending delay agent is kept, so a later Execute can cancel it.
			if(timerAgent == null) timerAgent = delayAgent;
		}
		
		public void Begin(Timer timer)
		{
			if(currentConfiguration == null)
				return;
			
			// Poses are captured when the delay ends, not when Execute was called.
			currentConfiguration.SetPoints(target);
			
			timerAgent = TimerDaemon.Begin(new Timer(currentConfiguration.duration, TimeLayer.Layer(currentConfiguration.layer)), Interpolate);

			if(currentConfiguration.audioClip != null)
			{
				audioSource.PlayOneShot(currentConfiguration.audioClip);
			}
		}
		
		public void Interpolate(Timer timer, float delta)
		{
			if(currentConfiguration == null)
			{
				// Reset disables the timer, so the daemon drops this agent on its next frame.
				timer.Reset();
				return;
			}
			
			currentConfiguration.Interpolate(target, delta);
		}

		public Transform _target;
		
		/// <summary>
		/// Falls back to this object's transform and caches it in _target.
		/// </summary>
		public Transform target{get{
			if(_target == null)
				_target = transform;
			
			return _target;
		}}

		/// <summary>
		/// Unlike target, this never writes _target. With useParent set, it returns the parent even
		/// when _target is set.
		/// </summary>
		public Transform eTarget{get{

				if(useParent)
					return transform.parent;

				if(_target == null)
					return transform;

				return _target;
			}}
	}
}
