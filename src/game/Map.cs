namespace game
{
	public class MapchipData
	{
		public int flag_;	// 8: inside the shop
	}

	public class Mapchip
	{
		private readonly MapchipData data_ = new MapchipData();

		public MapchipData GetMapchipData() { return data_; }
	}

	/// <summary>The town map: a grid of chips; the shop stands on the left half.</summary>
	public static class Map
	{
		public const int WIDTH = 16;
		public const int HEIGHT = 12;
		private static Mapchip[,] chips_;

		public static Mapchip GetMapchip( int x, int y )
		{
			if ( chips_ == null )
			{
				chips_ = new Mapchip[WIDTH, HEIGHT];
				for ( int i = 0 ; i < WIDTH ; i++ )
				{
					for ( int j = 0 ; j < HEIGHT ; j++ )
					{
						chips_[i, j] = new Mapchip();
						chips_[i, j].GetMapchipData().flag_ = i < WIDTH / 2 ? 8 : 0;
					}
				}
			}
			return x >= 0 && y >= 0 && x < WIDTH && y < HEIGHT ? chips_[x, y] : null;
		}
	}
}
