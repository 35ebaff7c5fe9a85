namespace game
{
	public static class GameUtil
	{
		public static System.Random random_ = new System.Random();

		/// <summary>A random number from 0 to n - 1.</summary>
		public static int Random( int n ) { return random_.Next( n ); }
	}
}
