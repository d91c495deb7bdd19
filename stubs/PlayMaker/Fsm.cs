// Stand-in for the PlayMaker plug-in: the finite state machine that a PlayMakerFSM runs.
// States hold actions; a transition leads from a state to another on an event's name, and a
// global transition leads there from any state. Entering a state gives each of its actions this
// FSM and runs their OnEnter in order. An event sent while a state is being entered
// (by one of its actions) is taken after that action's OnEnter returns: when it leads to another
// state, the rest of the exited state's actions are not run.
//
// For the host, which builds the FSM in code:
//   fsm.Fsm.AddState(name, actions...)           the first state added is the start state
//   fsm.Fsm.AddTransition(from, eventName, to)
//   fsm.Fsm.AddGlobalTransition(eventName, to)
//   fsm.Fsm.Start()                              also done by PlayMakerFSM's Start
//   fsm.Fsm.ActiveStateName, fsm.Fsm.ReceivedEvents
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public class Fsm
	{
		class State
		{
			public string name;
			public FsmStateAction[] actions;
			public Dictionary<string, string> transitions = new Dictionary<string, string>();
		}

		readonly PlayMakerFSM owner;
		readonly Dictionary<string, State> states = new Dictionary<string, State>();
		readonly Dictionary<string, string> globalTransitions = new Dictionary<string, string>();
		readonly Queue<string> queued = new Queue<string>();
		string startState;
		State active;
		bool entering;

		/// <summary>The name of every event this FSM was sent, in order, taken or not.</summary>
		public readonly List<string> ReceivedEvents = new List<string>();

		/// <summary>Null until the FSM has started.</summary>
		public string ActiveStateName { get { return active == null ? null : active.name; } }

		internal Fsm(PlayMakerFSM owner)
		{
			this.owner = owner;
		}

		public void AddState(string name, params FsmStateAction[] actions)
		{
			states.Add(name, new State { name = name, actions = actions });
			if (startState == null) startState = name;
		}

		public void AddTransition(string from, string eventName, string to)
		{
			states[from].transitions[eventName] = to;
		}

		public void AddGlobalTransition(string eventName, string to)
		{
			globalTransitions[eventName] = to;
		}

		/// <summary>Enters the start state, unless a state has been entered already.</summary>
		public void Start()
		{
			if (active != null || startState == null) return;
			Run(states[startState]);
		}

		/// <summary>Sends an event to this FSM; a null event is ignored.</summary>
		public void Event(FsmEvent fsmEvent)
		{
			if (fsmEvent == null) return;
			Event(fsmEvent.Name);
		}

		internal void Event(string eventName)
		{
			ReceivedEvents.Add(eventName);
			if (entering)
			{
				queued.Enqueue(eventName);
				return;
			}
			State next = Target(eventName);
			if (next != null) Run(next);
		}

		public GameObject GetOwnerDefaultTarget(FsmOwnerDefault ownerDefault)
		{
			// Only an unset GameObject means the owner; a destroyed one is handed back as it is.
			if (ownerDefault == null || (object)ownerDefault.GameObject == null) return owner.gameObject;
			return ownerDefault.GameObject;
		}

		State Target(string eventName)
		{
			string to;
			if (active != null && active.transitions.TryGetValue(eventName, out to)) return states[to];
			if (globalTransitions.TryGetValue(eventName, out to)) return states[to];
			return null;
		}

		void Run(State state)
		{
			entering = true;
			try
			{
				while (state != null) state = Enter(state);
			}
			finally
			{
				entering = false;
				queued.Clear();
			}
		}

		/// <summary>Enters the state; returns the state that an event sent meanwhile leads to.</summary>
		State Enter(State state)
		{
			active = state;
			foreach (FsmStateAction action in state.actions)
			{
				action.Fsm = this;
			}
			foreach (FsmStateAction action in state.actions)
			{
				action.OnEnter();
				while (queued.Count > 0)
				{
					State next = Target(queued.Dequeue());
					if (next != null) return next;
				}
			}
			return null;
		}
	}
}
