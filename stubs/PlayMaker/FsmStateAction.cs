// Stand-in for the PlayMaker plug-in: the base of the actions that a state runs when it is entered.
namespace HutongGames.PlayMaker
{
	public abstract class FsmStateAction
	{
		/// <summary>The FSM running the action; set when its state is entered.</summary>
		public Fsm Fsm { get; internal set; }

		/// <summary>Puts the action's fields to their defaults. The FSM never calls it; a host may.</summary>
		public virtual void Reset()
		{
		}

		public virtual void OnEnter()
		{
		}

		public void Finish()
		{
		}
	}
}
