namespace data
{
	/// <summary>An activity of the shop: its cost, its effect and the rank at which it appears.</summary>
	public class ActivityData
	{
		public int id_;
		public string name_;
		public int cost_;
		public int[] effect_ = new int[2];	// kind (1 popularity, 2 hearts, 9 activity points), amount
		public int state_;	// 0 hidden, 1 appeared
		public int appearRank_;	// -1: not by rank

		// activity,id,name,cost,effectKind,effectAmount,state,appearRank
		public ActivityData( string[] f )
		{
			id_ = int.Parse( f[0] );
			name_ = f[1];
			cost_ = int.Parse( f[2] );
			effect_[0] = int.Parse( f[3] );
			effect_[1] = int.Parse( f[4] );
			state_ = int.Parse( f[5] );
			appearRank_ = int.Parse( f[6] );
		}

		public int GetCost() { return cost_; }
		public void ChangeState( int state ) { state_ = state; }
	}
}
