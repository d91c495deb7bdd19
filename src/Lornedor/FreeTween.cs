/*
 * Runs tweens built in code from one shared scene component, which is created on first use if none
 * exists. An Agent pairs an optional Delay with a Tween that yields progress from 0 to 1, an
 * optional Interpolation that reshapes that progress, and the Targets that apply it. Add sends an
 * agent to the delayed list, starting its delay, or straight to the active list. Each frame,
 * Update moves agents whose delay has fired into the active list and starts their tween. It then
 * applies every active tween to its targets and drops the tween once raw progress reaches 1.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Lornedor{
	[AddComponentMenu("Lornedor/Tween/Free Tween")]
	public class FreeTween : MonoBehaviour {
			
		public List<Agent> delayedAgents = new List<Agent>();
		public List<Agent> activeAgents = new List<Agent>();
		
		
		public class Agent
		{
			public Delay delay;
			public Tween tween;
			public List<Target> targets = new List<Target>();
			public Interpolation interpolation;
		}
		
		public abstract class Delay
		{
			public UpdateDelegate updateDelegate;
			
			/// <summary>
			/// Returns true once the delay has run out; Update polls it every frame.
			/// </summary>
			public delegate bool UpdateDelegate();
			
			protected Delay()
			{
				
			}
			
			public virtual void Begin(){}
			public virtual void End(){}
		}
		
		public class TimeDelay : Delay
		{
			private float timeSample;
			private float seconds;
			
			public TimeDelay(float seconds)
			{
				this.seconds = seconds;
				updateDelegate = Update;
			}
			
			public override void Begin ()
			{
				timeSample = Time.time;
			}
			
			public bool Update()
			{
				// Uses scaled game time, so a Time.timeScale of zero also holds the delay.
				return (Time.time - timeSample) >= seconds;
			}
		}
		
		public abstract class Tween
		{
			public UpdateDelegate updateDelegate;
			
			public delegate float UpdateDelegate();
			
			protected Tween(){}
			
			public virtual void Begin(){}
			public virtual void End(){}
		}


		public class TimedTween : Tween
		{
			private float timeSample;
			private float seconds;
			
			public TimedTween(float seconds)
			{
				this.seconds = seconds;
				updateDelegate = Update;
			}
			
			public override void Begin ()
			{
				timeSample = Time.time;
			}
			
			public float Update()
			{
				// A zero duration reports completion at once without dividing by zero, so the
				// agent finishes on its first frame.
				if(seconds == 0f)
					return 1f;

				// Example: with 2 seconds, 0.5 seconds elapsed gives 0.25, and anything past 2
				// seconds stays at 1.
				return Mathf.Clamp01((Time.time - timeSample) / seconds);
			}
		}
		
		public abstract class Target
		{
			protected Target(){}
			public abstract void ApplyTween(float delta);
		}
		
		public abstract class TransformTarget : Target
		{
			public Transform target;
			public Space space;
			
			public TransformTarget(Transform target, Space space)
			{
				this.target = target;
				this.space = space;
			}

			/// <summary>
			/// Takes the start or end point from the transform; the position, rotation and scale
			/// targets override it.
			/// </summary>
			public virtual void SetCurrentTo(bool end){}
		}
		
		public class TransformPosition : TransformTarget
		{
			public Vector3 start;
			public Vector3 end;
			
			public TransformPosition(Transform target, Space space) : base(target, space){}
			
			public override void ApplyTween (float delta)
			{
				switch(space)
				{
				case Space.Self:
					target.localPosition = Vector3.Lerp(start, end, delta);
					break;
					
				case Space.World:
					target.position = Vector3.Lerp(start, end, delta);
					break;
				}
			}

			public override void SetCurrentTo(bool end)
			{
				Vector3 current = (space == Space.Self) ? target.localPosition : target.position;
				if(end)
					this.end = current;
				else
					start = current;
			}
		}
		
		public class TransformEuler : TransformTarget
		{
			public Vector3 start;
			public Vector3 end;
			
			public TransformEuler(Transform target, Space space) : base(target, space){}
			
			public override void ApplyTween (float delta)
			{
				switch(space)
				{
				case Space.Self:
					target.localEulerAngles = Vector3.Lerp(start, end, delta);
					break;
					
				case Space.World:
					target.eulerAngles = Vector3.Lerp(start, end, delta);
					break;
				}
			}

			public override void SetCurrentTo(bool end)
			{
				Vector3 current = (space == Space.Self) ? target.localEulerAngles : target.eulerAngles;
				if(end)
					this.end = current;
				else
					start = current;
			}
		}
		
		public class TransformScale : TransformTarget
		{
			public Vector3 start;
			public Vector3 end;
			
			public TransformScale(Transform target, Space space) : base(target, space){}
			
			public override void ApplyTween (float delta)
			{
				// Scale ignores space and always drives localScale.
				target.localScale = Vector3.Lerp(start, end, delta);
			}

			public override void SetCurrentTo(bool end)
			{
				Vector3 current = target.localScale;
				if(end)
					this.end = current;
				else
					start = current;
			}
		}
		
		
		
		
		private static FreeTween _Singleton = null;
		
		public static FreeTween Singleton{
			get{
				if(_Singleton == null)
				{
					// Reuses any FreeTween already in the scene before creating a daemon object;
					// OnDestroy clears this cache, so the next access finds or makes another.
					_Singleton = FindObjectOfType(typeof(FreeTween)) as FreeTween;
					
					if(_Singleton == null)
					{
						_Singleton = (new GameObject("FreeTween Daemon")).AddComponent<FreeTween>();
					}
				}
				
				return _Singleton;
			}
		}
		
		
		void Update ()
		{

			// Walks backward so RemoveAt does not shift entries still to be visited. An agent
			// moved from here is appended to activeAgents, so it gets its first tween step in this
			// same frame.
			for(int i = delayedAgents.Count - 1; i >= 0; i--)
			{
				if(delayedAgents[i].delay.updateDelegate())
				{
					delayedAgents[i].delay.End();
					AddActiveAgent(delayedAgents[i]);
					delayedAgents.RemoveAt(i);
				}
			}

			
			for(int i = activeAgents.Count - 1; i >= 0; i--)
			{
				
				float delta = activeAgents[i].tween.updateDelegate();
				// Targets receive the reshaped value, but completion below checks the raw delta,
				// so the interpolation cannot end or extend a tween.
				float finalDelta = (activeAgents[i].interpolation != null) ? activeAgents[i].interpolation.Evaluate01(delta) : delta;
				
				foreach(Target target in activeAgents[i].targets)
				{
					target.ApplyTween(finalDelta);
				}
				
				// Targets have already received this frame's value, the final one, before the
				// agent is dropped.
				if(delta >= 1f)
				{
					activeAgents[i].tween.End();
					activeAgents.RemoveAt(i);
				}
				
			}
			
		}

		void OnDestroy()
		{
			delayedAgents.Clear();
			activeAgents.Clear();
			
			if(_Singleton == this)
				_Singleton = null;
		}
		
		/// <summary>
		/// An agent needs a non-null tween, since both routes end in tween.Begin.
		/// </summary>
		public static void Add(Agent agent)
		{
			if(agent == null)
				return;

			Singleton.AddAgent(agent);
		}

		private void AddAgent(Agent agent)
		{
			if(agent.delay != null)
				AddDelayedAgent(agent);
			else
				AddActiveAgent(agent);
		}

		private void AddDelayedAgent(Agent agent)
		{
			agent.delay.Begin();
			delayedAgents.Add(agent);
		}
		
		private void AddActiveAgent(Agent agent)
		{
			agent.tween.Begin();
			activeAgents.Add(agent);
		}
	}
}
