// Stand-in for the PlayMaker plug-in: the values that actions read and write (FsmString, FsmInt),
// the events they send (FsmEvent) and the target chooser (FsmOwnerDefault). An action shares a
// value with another action by holding the same object.
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public class FsmString
	{
		public string Value = string.Empty;

		public FsmString()
		{
		}

		public FsmString(string value)
		{
			Value = value;
		}

		public static implicit operator FsmString(string value)
		{
			return new FsmString(value);
		}
	}

	public class FsmInt
	{
		public int Value;
	}

	/// <summary>An event by name; an FSM's transitions are keyed on the name.</summary>
	public class FsmEvent
	{
		public readonly string Name;

		public FsmEvent(string name)
		{
			Name = name;
		}
	}

	/// <summary>The FSM's own GameObject, unless a GameObject is given.</summary>
	public class FsmOwnerDefault
	{
		/// <summary>Null means the owner of the FSM.</summary>
		public GameObject GameObject;
	}
}
