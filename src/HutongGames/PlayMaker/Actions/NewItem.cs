/*
 * Replaces the chosen kind's static Selected with a fresh record and fills its link columns from
 * the other current selections; nothing is saved here. Option takes the selected field, Session
 * the current target and default profile, Stage the default session, and ProfileData the selected
 * profile, field and option.
 */
using UnityEngine;
using SimpleSQL;
using ST.Database;

namespace HutongGames.PlayMaker.Actions
{	
	// Creates a new item and sets it as current
    [ActionCategory("ST")]
    [Tooltip("Creates a new item and sets it as current")]
    public class NewItem : FsmStateAction
	{
        public SelectableItems selectableItems;

		public NewItem()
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
			case SelectableItems.Profile: Profile.Selected=new Profile(); break;
			// Field.Selected must be set before an Option is created, because its id is read here.
			case SelectableItems.Option: FieldOption.Selected=new FieldOption(); FieldOption.Selected.field=ST.Database.Field.Selected.id; break;
			case SelectableItems.Session: 
				ST.Database.Session.Selected=new Session();
				ST.Database.Session.Selected.target= Target.Current.id;
				// Assign default profile
				ST.Database.Session.Selected.profile=ST.Database.Profile.GetDefault().id;
				break;
			case SelectableItems.Stage: 
                ST.Database.Stage.Selected = new Stage();
                // Session.GetDefault saves a new session if none is selected, so creating a Stage
                // can add a session row.
                ST.Database.Stage.Selected.session = Session.GetDefault().id;
               break;
			case SelectableItems.ProfileData: 
                ST.Database.ProfileData.Selected=new ProfileData();
                ST.Database.ProfileData.Selected.profile=ST.Database.Profile.Selected.id;
                ST.Database.ProfileData.Selected.field=ST.Database.Field.Selected.id;
                ST.Database.ProfileData.Selected.option=ST.Database.FieldOption.Selected.id;
                Debug.Log("New item with "+ST.Database.Field.Selected.ToString()+" AND "+ST.Database.FieldOption.Selected.ToString());
				break;
			}
		}
	}
}
