/*
 * Builds a grid of UI_Collection_Item slots cloned from a prefab and passes their clicks on. Build
 * destroys the existing items, creates _size new ones under the grid, gives each its index and
 * name, then asks the grid to reposition and resets the drag panel. It runs at Awake or Start,
 * depending on entryPoint, and again whenever size changes. onPreBuildEvent and onPostBuildEvent
 * publish around each build, onCreateEvent publishes for each new slot, and onClickEvent carries
 * the clicked slot's index.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Scripts/UI_Collection")]
public class UI_Collection : MonoBehaviour
{
	public							EntryPoint				entryPoint					= EntryPoint.None;
	public							enum EntryPoint
	{
		None,
		OnAwake,
		OnStart,
	}
	
	public							UI_Collection_Item		prefab;
	public							UIDraggablePanel		dragPanel;

	public							UIGrid					grid;
	public							bool					reload						= false;
	public							bool					clear						= false;
	
	public 							List<UI_Collection_Item> items						= new List<UI_Collection_Item>();
	
	public							int						_size						= 5;
	public							Subscription			onClickEvent				= new Subscription();
	public							Subscription			onCreateEvent				= new Subscription();
	public							Subscription			onPreBuildEvent				= new Subscription();
	public							Subscription			onPostBuildEvent			= new Subscription();
	
	
	bool							reposition					= false;
	
	public
	void							OnCreateDelegate		(int thisIndex, GameObject thisObject)
	{
		// Two Publish calls are made for each slot: one with the index and one with the
		// GameObject.
		onCreateEvent							.Publish(thisIndex);
		onCreateEvent							.Publish(thisObject);
	}
	
	public
	void							OnClickDelegate			(int thisIndex)
	{
		onClickEvent							.Publish(thisIndex);
	}
	
	
	
	/// <summary>
	/// Setting a different value rebuilds at once; setting the same value does nothing.
	/// </summary>
	public int						size										{ get { return _size; } set { if (_size == value) return; _size = value; Build(); } }
	
	void							Awake									()
	{
		if (entryPoint == EntryPoint.OnAwake)										Build();
	}
	
	void							Start									()
	{
		if (entryPoint == EntryPoint.OnStart)										Build();
	}
	
	void 							Build									()
	{		
		
		
		onPreBuildEvent							.Publish();
		foreach (var thisItem in items)
		{
			// Unsubscribed before destruction, so removed items no longer reach OnClickDelegate.
			thisItem							.onClickEvent						.Unsubscribe(OnClickDelegate);
			NGUITools							.Destroy(thisItem.gameObject);
		}
		items					.Clear();
		for (int j = 0; j < _size; j++)
		{
			GameObject	slot				= NGUITools.AddChild(grid.gameObject, prefab.gameObject);
			var			item				= slot.GetComponent<UI_Collection_Item>();
			
			item.collectionIndex			= j;
			// Zero-padded so the names sort by index: slot 7 becomes Slot 007.
			item.name						= "Slot " + j.ToString().PadLeft(3, '0');
			
			item.onClickEvent				.Subscribe(OnClickDelegate);
			
			items					.Add(item);
			
			OnCreateDelegate				(j, slot);
			
			
			
			
		}
		grid.repositionNow = true;
		if (dragPanel != null)													dragPanel						.ResetPosition();
		
		onPostBuildEvent						.Publish();
	}

}
