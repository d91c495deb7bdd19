using UnityEngine;

/// <summary>
/// Add this script to a button and it will toggle the visibility of the specified widget.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class UIButtonActivate : MonoBehaviour
{
	/// <summary>
	/// Game object that will be activated (or deactivated when 'state' is false).
	/// </summary>
	public GameObject target;

	/// <summary>
	/// Whether the target is to be shown or hidden.
	/// </summary>
	public bool state = true;

	/// <summary>
	/// Sets the target to state on every click rather than flipping it. A null target is ignored.
	/// </summary>
	void OnClick () { if (target != null) NGUITools.SetActive(target, state); }
}
