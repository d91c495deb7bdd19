/*
 * Label that shows HoleManager.DisplayCount's value and refreshes on that value's subscription.
 */
using UnityEngine;

[AddComponentMenu("Scripts/UI_HoleCountDisplay")]
public class UI_HoleCountDisplay : UI_TextMonitor
{
	public override string labelData {get { return HoleManager.DisplayCount.value; }}
	
	public override Subscription subscription {get { return HoleManager.DisplayCount.subscription; }}

	
}
