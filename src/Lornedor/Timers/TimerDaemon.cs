/*
 * Drives Timer objects from one scene component, which is created on first use and turns its own
 * Update off whenever it has nothing to run. Begin starts the timer and takes one step at once,
 * queuing the agent only if it is still running, so a zero-length timer completes during the call.
 * Add queues an agent without starting its timer. Each frame, Update steps every agent and drops
 * those that report done or cancelled.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Lornedor.Timers{
	[AddComponentMenu("Lornedor/Timers/Timer Daemon")]
	public class TimerDaemon : MonoBehaviour {
		
		public class TimerAgent
		{
			public UpdateDelegate updateDelegate;
			public CompleteDelegate completeDelegate;

			public SimpleCompleteDelegate simpleCompleteDelegate;

			public Timer timer;
			
			public bool canceled;

			public bool Updating()
			{
				if(canceled)
					return false;

				// Add does not start the timer, so the timer must already be enabled or the agent
				// is dropped on its first frame.
				if(!timer.enabled)
					return false;

				float delta = timer.Update();
				
				if(updateDelegate != null)
					updateDelegate(timer, delta);
				
				// The update callback always sees the final step, with delta 1, before the
				// completion callbacks run.
				if(delta >= 1f)
				{
					if(completeDelegate != null)
						completeDelegate(timer);

					if(simpleCompleteDelegate != null)
						simpleCompleteDelegate();

					return false;
				}
				
				return true;
			}

			public void Cancel()
			{
				// Takes effect at the agent's next step, when Update removes it.
				canceled = true;
			}
		}

		List<TimerAgent> agents = new List<TimerAgent>();
		
		public delegate void UpdateDelegate(Timer timer, float delta);
		public delegate void CompleteDelegate(Timer timer);

		public delegate void SimpleCompleteDelegate();
		
		private static TimerDaemon _Singleton = null;
		
		public static TimerDaemon Singleton{
			get{
				if(_Singleton == null)
				{
					_Singleton = FindObjectOfType(typeof(TimerDaemon)) as TimerDaemon;
					
					if(_Singleton == null)
					{
						_Singleton = (new GameObject("Timer Daemon")).AddComponent<TimerDaemon>();
					}
				}
				
				return _Singleton;
			}
		}
		
		public static TimerAgent Begin(Timer timer, UpdateDelegate updateDelegate)
		{
			return Begin(timer, updateDelegate, null);
		}
		
		public static TimerAgent Begin(Timer timer, CompleteDelegate completeDelegate)
		{
			return Begin(timer, null, completeDelegate);
		}

		public static TimerAgent Begin (Timer timer, SimpleCompleteDelegate completeDelegate)
		{
			if(timer == null)
				return null;

			TimerAgent agent = new TimerAgent();
			agent.timer = timer;
			agent.simpleCompleteDelegate = completeDelegate;

			agent.timer.Begin();

			if(agent.Updating())
			{
				Singleton.Add(agent);
			}

			return agent;
		}
		
		public static TimerAgent Begin(Timer timer, UpdateDelegate updateDelegate, CompleteDelegate completeDelegate)
		{
			if(timer == null)
				return null;

			TimerAgent agent = new TimerAgent();
			agent.timer = timer;
			agent.updateDelegate = updateDelegate;
			agent.completeDelegate = completeDelegate;

			agent.timer.Begin();

			if(agent.Updating())
			{
				Singleton.Add(agent);
			}

			return agent;
		}
		
		public static TimerAgent Add(Timer timer, UpdateDelegate updateDelegate)
		{
			return Add(timer, updateDelegate, null);
		}
		
		public static TimerAgent Add(Timer timer, CompleteDelegate completeDelegate)
		{
			return Add(timer, null, completeDelegate);
		}
		
		public static TimerAgent Add(Timer timer, UpdateDelegate updateDelegate, CompleteDelegate completeDelegate)
		{
			if(timer == null)
				return null;

			TimerAgent agent = new TimerAgent();
			agent.timer = timer;
			agent.updateDelegate = updateDelegate;
			agent.completeDelegate = completeDelegate;
			
			Singleton.Add(agent);
			
			return agent;
		}
		
		public void Add(TimerAgent agent)
		{
			if(agent == null)
				return;

			agents.Add(agent);
			// Turns back on the per-frame Update that Awake, or an empty list, switched off.
			enabled = true;
		}
		
		void Awake () {
			enabled = false;
		}
		
		void Update ()
		{
			// Steps a copy of the list, so callbacks that queue new agents do not disturb the
			// loop; new agents start stepping the next frame.
			TimerAgent[] current = agents.ToArray();
			foreach(TimerAgent agent in current)
			{
				if(!agent.Updating())
				{
					agents.Remove(agent);
				}
			}
			
			if(agents.Count == 0)
				enabled = false;
		}

		void OnDestroy()
		{
			agents.Clear();
			
			if(_Singleton == this)
				_Singleton = null;
		}
	}
}
