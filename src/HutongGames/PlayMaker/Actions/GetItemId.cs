/*
 * Reads the id of the record held in the chosen kind's static Selected and writes it into the
 * itemId variable, once on state entry, before finishing.
 */
using SimpleSQL;
using ST.Database;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	// Gets the ID of a selected item

    [Tooltip("Gets the ID of a selected item")]
    [ActionCategory("ST")]
	public class GetItemId : FsmStateAction
	{
        [RequiredField]
        public FsmInt itemId;

        public SelectableItems selectableItems;
		
		public GetItemId()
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
            // With no selection the variable gets 0. For example, Profile with Selected null
            // yields itemId 0, which the FindAll queries never return, since they list only rows
            // with an id above 0.
            case SelectableItems.Profile: itemId.Value=ST.Database.Profile.Selected==null? 0:ST.Database.Profile.Selected.id; break;
            case SelectableItems.Option: itemId.Value=ST.Database.FieldOption.Selected==null? 0:ST.Database.FieldOption.Selected.id; break;
            case SelectableItems.Session: itemId.Value=ST.Database.Session.Selected==null? 0:ST.Database.Session.Selected.id; break;
            case SelectableItems.Stage: itemId.Value=ST.Database.Stage.Selected==null? 0:ST.Database.Stage.Selected.id; break;
            case SelectableItems.ProfileData: itemId.Value=ST.Database.ProfileData.Selected== null? 0:ST.Database.ProfileData.Selected.id; break;
            }
		}
	}
}
