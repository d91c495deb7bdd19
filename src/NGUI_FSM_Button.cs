/*
 * On click, logs and broadcasts eventName to every PlayMaker FSM; an empty name is only logged.
 */
using UnityEngine;

[AddComponentMenu("NGUI/FSM/Event/Button")]
public class NGUI_FSM_Button : MonoBehaviour {
	public string eventName = string.Empty;

	void OnClick() {
		Debug.Log("Clicked:"+name+" event:"+eventName);
		if (eventName.Length <= 0 ) return;
		PlayMakerFSM.BroadcastEvent( eventName );
	}
}
