// Stand-in for the NGUI plug-in: the UI's event camera, of which the app's scripts read only
// whether a text input has the focus. Nothing here takes the focus; a host may set it.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static bool inputHasFocus = false;
}
