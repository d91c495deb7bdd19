/// <summary>
/// Keeps DisplayCount, the number of marks on the current target. MarkManager adds one with each
/// mark it places and restarts it when its target changes.
/// </summary>
public static class HoleManager
{
	public				static readonly Count		DisplayCount						= new Count();
	
	public class Count
	{
		int											number								= 0;
		
		public			Subscription				subscription						= new Subscription();
		public			string						value								{ get { return number.ToString(); } }
		
		public			void	Add								()
		{
			number++;
			subscription				.Publish();
		}
		
		public			void	Restart							()
		{
			number						= 0;
			subscription				.Publish();
		}
	}
}
