using UnityEngine;
 
/// <summary>
/// Simple script that makes it easy to bind a keyboard event to a specified key.
/// </summary>
 
[AddComponentMenu("Game/UI/Button Key Binding")]
public class UIButtonKeyBinding : MonoBehaviour
{
	public KeyCode keyCode;
	
	void Update ()
	{
		// Keys are ignored while an input field has focus, so typing does not press buttons.
		if (!UICamera.inputHasFocus)
		{
			if (keyCode == KeyCode.None) return;

			// Mimics a mouse: press on key down, then release and click on key up.
			// DontRequireReceiver avoids errors when no component handles them.
			if (Input.GetKeyDown(keyCode)) SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			if (Input.GetKeyUp(keyCode))
			{
				SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
				SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
