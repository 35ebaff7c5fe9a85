namespace data
{
	/// <summary>An item of the shop: its prices, flags and the stock the user holds.</summary>
	public class ItemData
	{
		public int id_;
		public string name_;
		public int price_;
		public int flag_;	// 4: one of a kind, held once at most
		public int haveNum_;
		public bool new_;
		public bool isShopSee_;
		public bool isAutoStock_;
		private readonly bool autoStockChangeAble_;

		// item,id,name,price,flag,autoStockChangeAble,haveNum
		public ItemData( string[] f )
		{
			id_ = int.Parse( f[0] );
			name_ = f[1];
			price_ = int.Parse( f[2] );
			flag_ = int.Parse( f[3] );
			autoStockChangeAble_ = f[4] == "1";
			haveNum_ = int.Parse( f[5] );
		}

		// kind 0 buys, 1 sells at half the price.
		public int GetPrice( int kind )
		{
			return kind == 0 ? price_ : price_ / 2;
		}

		public bool IsAutoStockChangeAble() { return autoStockChangeAble_; }

		public void AddItem() { AddItem( 1 ); }

		public void AddItem( int num )
		{
			if ( haveNum_ == 0 )
			{
				new_ = true;
			}
			haveNum_ = System.Math.Min( haveNum_ + num, 999 );
		}
	}
}
