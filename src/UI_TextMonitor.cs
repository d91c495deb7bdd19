/*
 * Base class for labels that show a string supplied by a subclass and refresh whenever the
 * subclass's Subscription publishes. It subscribes Refresh in Awake, refreshes once straight away
 * if refreshOnAwake is set, and unsubscribes in OnDestroy.
 */
using UnityEngine;

[AddComponentMenu("Scripts/UI_TextMonitor")]
public abstract class UI_TextMonitor : MonoBehaviour
{
	public bool								refreshOnAwake					= true;
	public UILabel							label;
	
	public abstract string					labelData						{ get; }
	public abstract Subscription			subscription					{ get; }
	
	void							Awake									()
	{
		Subscribe							();
		if (refreshOnAwake)					Refresh();
	}

	void							OnDestroy								()
	{
		Unsubscribe							();
	}

	void							Subscribe								()
	{
		subscription						.Subscribe		(Refresh);
	}
	void							Unsubscribe								()
	{
		subscription						.Unsubscribe	(Refresh);
	}
	
	public void						Refresh									()
	{
		// When no label is assigned, refreshes are skipped.
		if (label == null)													return;
		label.text							= labelData;
	}
	
}
