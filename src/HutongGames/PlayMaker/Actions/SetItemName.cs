/*
 * Writes the text variable into the chosen kind's current record once on state entry, without
 * saving it, so SaveItem must run afterwards for the change to reach the database.
 */
using UnityEngine;
using SimpleSQL;
using ST.Database;

namespace HutongGames.PlayMaker.Actions
{
	// Sets the current item name

    [ActionCategory("ST")]
    [Tooltip("Sets the current item name")]
    public class SetItemName : FsmStateAction
	{
        [RequiredField]
        public FsmString text;

        public NamedItem namedOption;
		
		public SetItemName()
		{
		}

		public override void OnEnter()
		{
			DoAction();
			
			Finish();
		}
		
		private void DoAction()
		{
			switch(namedOption)
			{
			case NamedItem.Profile: if(ST.Database.Profile.Selected!=null) ST.Database.Profile.Selected.name=text.Value; break;
			case NamedItem.Option: if(ST.Database.FieldOption.Selected!=null) ST.Database.FieldOption.Selected.name = text.Value; break;
                // For Session the text goes both to the static Notes and to the default session's
                // notes, and GetDefault may first create and save a session.
                case NamedItem.Session: ST.Database.Session.Notes = ST.Database.Session.GetDefault().notes = text.Value; break;
            }
		}
	}
}
