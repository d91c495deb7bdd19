/*
 * Looks up one record of the kind chosen in selectableItems by the integer in itemId and stores it
 * in that kind's static Selected, where GetItemId, SetItemName and SaveItem later read it. The
 * lookup runs once when the state is entered, and the action then finishes at once.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using SimpleSQL;
using ST.Database;

namespace HutongGames.PlayMaker.Actions
{
	// Finds an item by id

    [ActionCategory("ST")]
    [Tooltip("Finds an item by id")]
	public class FindItem : FsmStateAction
	{
		[RequiredField]
        public FsmInt itemId;
        public SelectableItems selectableItems;

		public FindItem()
		{
		}

        public override void OnEnter()
        {
            DoAction();
			
			Finish();
        }

		private void DoAction()
		{
            switch (selectableItems)
            {
			// Each Find returns null when no row has that id, so a missing id clears the selection
			// instead of keeping the old one.
			case SelectableItems.Profile: ST.Database.Profile.Selected= ST.Database.Profile.Find(BaseRecord.Database, itemId.Value); break;
			case SelectableItems.Option: ST.Database.FieldOption.Selected= ST.Database.FieldOption.Find(BaseRecord.Database, itemId.Value); break;
			case SelectableItems.Session: ST.Database.Session.Selected= ST.Database.Session.Find(BaseRecord.Database, itemId.Value); break;
			case SelectableItems.Stage: ST.Database.Stage.Selected= ST.Database.Stage.Find(BaseRecord.Database, itemId.Value); break;
			case SelectableItems.ProfileData: ST.Database.ProfileData.Selected= ST.Database.ProfileData.Find(BaseRecord.Database, itemId.Value); break;
			}
		}
	}
}
