using form;

namespace data
{
	/// <summary>The terms of the town rank: what the shop must reach to rise from a rank.</summary>
	public class RankUpTerm
	{
		// Whether each term of the current rank is met, checked when the rank-up screen opens.
		public static bool[] rankUpTerm_ch = new bool[4];

		public int rank_;
		public int[] terms_ = new int[4];	// the kinds
		public int[] values_ = new int[4];	// what each kind must reach

		// rankup,rank,kind,value,kind,value,kind,value,kind,value
		public RankUpTerm( string[] f )
		{
			rank_ = int.Parse( f[0] );
			for ( int i = 0 ; i < 4 ; i++ )
			{
				terms_[i] = int.Parse( f[1 + i * 2] );
				values_[i] = int.Parse( f[2 + i * 2] );
			}
		}

		public static void UpRank()
		{
			MyFormBase.udat_.nowRank_++;
		}
	}
}
