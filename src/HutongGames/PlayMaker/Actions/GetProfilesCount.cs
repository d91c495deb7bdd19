/*
 * Stores in count the number of profile rows that FindAll returns, which are those with an id
 * above 0, querying once on state entry.
 */
using SimpleSQL;
using ST.Database;


namespace HutongGames.PlayMaker.Actions
{
	// Gets the count of profiles

	[ActionCategory("ST")]
    [Tooltip("Gets the count of profiles")]
	public class GetProfilesCount : FsmStateAction
	{
		[UIHint(UIHint.Variable)]
		[RequiredField]
        public FsmInt count;

		public GetProfilesCount()
		{
		}

		public override void OnEnter()
		{
			DoAction();
			
			Finish();
		}
		
		private void DoAction()
		{
            count.Value = Profile.FindAll(BaseRecord.Database).Count;
		}
	}
}
