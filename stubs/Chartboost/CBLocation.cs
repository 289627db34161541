// Stand-in for the Chartboost SDK's CBLocation: the named places in the game where an ad shows.
namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");
		public static readonly CBLocation GameOver = new CBLocation("Game Over");

		private readonly string m_Name;

		private CBLocation(string kName)
		{
			m_Name = kName;
		}

		public override string ToString()
		{
			return m_Name;
		}
	}
}
