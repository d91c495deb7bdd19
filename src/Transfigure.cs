using UnityEngine;
using Lornedor;

/// <summary>
/// Runs one named configuration of a SimpleTween: the tween set here, or the one on this object
/// when none is set.
/// </summary>
[AddComponentMenu("Scripts/Transfigure")]
public class Transfigure : MonoBehaviour
{
	public SimpleTween							tween					= null;
	public string								configuration			= "Default";
	
	public
	void										Begin					()
	{
		if (tween == null)
			tween								= GetComponent<SimpleTween>();
		
		tween									.Execute(configuration);
	}
}
