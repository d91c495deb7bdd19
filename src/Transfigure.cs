using UnityEngine;
using Lornedor;

/// <summary>
/// Runs one named configuration of the SimpleTween on this object.
/// </summary>
[AddComponentMenu("Scripts/Transfigure")]
public class Transfigure : MonoBehaviour
{
	public string								configuration			= "Default";
	
	public
	void										Begin					()
	{
		GetComponent<SimpleTween>()				.Execute(configuration);
	}
}
