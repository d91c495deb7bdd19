using UnityEngine;

/// <summary>
/// Places the marks of shots on target and counts them in HoleManager. A new target starts the
/// count again at 0.
/// </summary>
[AddComponentMenu("Scripts/MarkManager")]
public class MarkManager : MonoBehaviour
{
	public				static bool					MarkingEnabled						= true;
	
	Transform										_target;
	public				Transform					target
	{
		get
		{
			return						_target;
		}
		set
		{
			if (_target == value)											return;
			_target						= value;
			HoleManager.DisplayCount	.Restart();
		}
	}
	
	/// <summary>
	/// The mark is a blank child object named "Mark" at localPosition in the target's space.
	/// </summary>
	public				void	Create							(Vector2 localPosition)
	{
		var								mark					= target.CreateChild("Mark");
		mark.localPosition				= localPosition;
		HoleManager.DisplayCount		.Add();
	}
}
