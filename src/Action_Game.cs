/*
 * An event action that, when run with FullVersionUrl selected, opens the full-version address from
 * the loaded game info. It does this only in the Lite product and only when that address is
 * non-empty.
 */
using UnityEngine;

[AddComponentMenu( "Scripts/Action_Game" )]
public class Action_Game : EventAction {
	public enum ActionType {
		FullVersionUrl,
	}

	public ActionType actionType;

	
	public static void ShowFullUrl() {
		if ( ! FullUrlAvailable() ) return;
		Application.OpenURL(Game.GameInformation.fullurl);
	}

	public static bool FullUrlAvailable() {
		// only in the lite version
		if ( Game.GameInformation.productType != Game.GameInfo.ProductType.Lite ) return false;
		// An empty fullurl counts as unavailable, so ShowFullUrl does nothing.
		if ( Game.GameInformation.fullurl.Length <= 0 ) return false;

		// success: return true!
		return true;
	}

	protected override void OnExecute() {
		if ( gameObject == null ) return;
	
		switch ( actionType ) {
		case ActionType.FullVersionUrl:
			ShowFullUrl();
			break;
		}
	}
}
