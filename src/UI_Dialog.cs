/*
 * Holds one static dialog message for UI_TextMonitor labels and broadcasts dialog events to
 * PlayMaker state machines. Setting Message to a new value publishes Event_MessageChanged, which
 * the monitor subscribes Refresh to; Show, Confirm and Cancel each broadcast a fixed event name.
 */
using UnityEngine;

using HutongGames.PlayMaker;

public class UI_Dialog : UI_TextMonitor
{
	public static 		Subscription 		Event_MessageChanged			= new Subscription();
	public static		string				Message
	{
		get
		{
			return								_Message;
		}
		set
		{
			if (_Message == value)										return;
			_Message						= value;
			Event_MessageChanged			.Publish();
		}
	}
	
	private 			static string	_Message			= string.Empty;
	
	public static		void			Show				()
	{
		PlayMakerFSM.BroadcastEvent				("DialogShow");	
	}
	
	public static 		void			Confirm				()
	{
		PlayMakerFSM.BroadcastEvent				("DialogConfirm");	
	}
	
	public static		void			Cancel				()
	{
		PlayMakerFSM.BroadcastEvent				("DialogCancel");	
	}
	
	
	public override		string			labelData			{ get { return Message; } }
	public override 	Subscription 	subscription		{ get { return Event_MessageChanged; } }
}
