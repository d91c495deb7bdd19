/*
 * Copies a display text from the chosen kind's current record into the text variable once on state
 * entry: the name for Profile, Option and Field, and the notes for Session.
 */
using UnityEngine;
using SimpleSQL;
using ST.Database;

namespace HutongGames.PlayMaker.Actions
{
	// Gets the current item name

    [Tooltip("Gets the current item name")]
    [ActionCategory("ST")]
	public class GetItemName : FsmStateAction
	{
        [RequiredField]
        [UIHint(UIHint.TextArea)]
        public FsmString text;

        public NamedItem namedOption;
		
		public GetItemName()
		{
		}

        public override void OnEnter()
        {
            DoAction();
			
			Finish();
        }

		private void DoAction()
		{
			// Unlike the other cases, Session goes through GetDefault, which creates and saves a
			// new session when none is selected, so reading its notes can write to the database.
			switch(namedOption)
            {
			case NamedItem.Profile: text.Value = ST.Database.Profile.Selected==null?string.Empty:ST.Database.Profile.Selected.name; break;
			case NamedItem.Option: text.Value =ST.Database.FieldOption.Selected==null?string.Empty: ST.Database.FieldOption.Selected.name; break;
            case NamedItem.Session: text.Value = ST.Database.Session.GetDefault().notes; break;
			case NamedItem.Field: text.Value=ST.Database.Field.Selected==null? string.Empty: ST.Database.Field.Selected.name; break ;
			}
		}
	}
}
