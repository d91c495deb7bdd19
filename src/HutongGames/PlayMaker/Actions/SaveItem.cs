/*
 * Writes the chosen kind's current record to the database once on state entry and does nothing
 * when that record is null. ProfileData is handled differently: if the profile already has a row
 * for the same field, that row's option is changed and no new row is added.
 */
using UnityEngine;
using SimpleSQL;
using ST.Database;

namespace HutongGames.PlayMaker.Actions
{
	/// <summary>
	/// 	Saves the current item of type
	/// </summary>
	[ActionCategory("ST")]
	[Tooltip("Saves the current item of type")]
	public class SaveItem : FsmStateAction
	{
		public SelectableItems selectableItems;
		
		public SaveItem()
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
			case SelectableItems.Profile: 
                if (ST.Database.Profile.Selected == null)
                    return;
                ST.Database.Profile.Selected.Save(BaseRecord.Database); 
                break;
			case SelectableItems.Option: 
                    if (ST.Database.FieldOption.Selected == null)
                        return;
                    ST.Database.FieldOption.Selected.Save(BaseRecord.Database); break;
			case SelectableItems.Session: 
                    if (ST.Database.Session.Selected == null)
                        return;
                    ST.Database.Session.Selected.Save(BaseRecord.Database); break;
			case SelectableItems.Stage: 
                    if (ST.Database.Stage.Selected == null)
                        return;
                    ST.Database.Stage.Selected.Save(BaseRecord.Database); break;
			case SelectableItems.ProfileData:
				// ProfileData needs the profile, field and option selections as well as the record
				// itself, and nothing is saved if any of them is null.
				if (ST.Database.Profile.Selected == null)
				{
					return;
				}
				
				if(ST.Database.Field.Selected==null)
				{
					return;
				}
				
				if(ST.Database.FieldOption.Selected==null)
				{
					return;
				}
				
				if (ST.Database.ProfileData.Selected == null)
				{
					return;
				}
				// If an existing profile has the same field, we need to update the option not
				// create a new profile
				System.Collections.Generic.List<ProfileData> pd = ProfileData.FindByProfile(BaseRecord.Database, ST.Database.Profile.Selected.id);
                // Rows are looked up by Profile.Selected.id, not by the profile column of
                // ProfileData.Selected. The first row whose field matches gets the new option and
                // the method returns, so ProfileData.Selected itself is not saved in that case.
                foreach (ProfileData item in pd)
                {
                    if (item.field == ST.Database.ProfileData.Selected.field)
                    {
                        Debug.Log("Found match for field:" + item.field + " Setting to option:" + ST.Database.ProfileData.Selected.option);
                        item.option = ST.Database.ProfileData.Selected.option;
                        item.Save(BaseRecord.Database);
                        return;
                    }

                }

					
				// Reached only when no row of this profile has the same field; for example, a
				// profile with rows for fields 2 and 5 that saves field 3 inserts a new row.
				Debug.Log("No match, saving as is");
				ST.Database.ProfileData.Selected.Save(BaseRecord.Database);

				break;
			}
		}
	}
}
