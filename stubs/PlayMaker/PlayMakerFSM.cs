// Stand-in for the PlayMaker plug-in: the component that runs an FSM on its GameObject. Its
// Start enters the FSM's start state; SendEvent sends an event to its FSM, and BroadcastEvent
// sends it to every PlayMakerFSM in the scene.
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
	Fsm fsm;

	public Fsm Fsm
	{
		get
		{
			if (fsm == null) fsm = new Fsm(this);
			return fsm;
		}
	}

	void Start()
	{
		Fsm.Start();
	}

	public void SendEvent(string eventName)
	{
		Fsm.Event(eventName);
	}

	public static void BroadcastEvent(string eventName)
	{
		foreach (PlayMakerFSM each in FindObjectsOfType(typeof(PlayMakerFSM)))
		{
			each.SendEvent(eventName);
		}
	}
}
