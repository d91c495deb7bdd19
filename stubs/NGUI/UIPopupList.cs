// Stand-in for the NGUI plug-in: the pop-up list. Nothing pops up: it holds its items and the
// selected one, and a change of the selection is sent to eventReceiver as the message
// functionName with the new selection.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	public GameObject eventReceiver;
	public string functionName = "OnSelectionChange";

	[SerializeField] string mSelectedItem;

	public string selection
	{
		set
		{
			if (mSelectedItem == value) return;
			mSelectedItem = value;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			{
				eventReceiver.SendMessage(functionName, mSelectedItem, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
