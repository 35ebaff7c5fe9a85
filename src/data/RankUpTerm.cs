using form;
using main;

namespace data
{
	/// <summary>The terms of the town rank: what the shop must reach to rise from a rank.</summary>
	public class RankUpTerm
	{
		// Whether each term of the current rank is met, checked when the rank-up screen opens.
		public static bool[] rankUpTerm_ch = new bool[4];

		public int[] terms_ = new int[4];	// the kinds
		public int[] values_ = new int[4];	// what each kind must reach

		// rankup,rank,kind,value,kind,value,kind,value,kind,value
		public RankUpTerm( string[] f )
		{
			for ( int i = 0 ; i < 4 ; i++ )
			{
				terms_[i] = int.Parse( f[1 + i * 2] );
				values_[i] = int.Parse( f[2 + i * 2] );
			}
		}

		/// <summary>Checks each term against the shop, into rankUpTerm_ch.</summary>
		public void CheckTerms()
		{
			UserData u = MyFormBase.udat_;
			AppData app = MyFormBase.apdat_;
			for ( int i = 0 ; i < terms_.Length ; i++ )
			{
				int have = 0;
				switch ( terms_[i] )
				{
				case 0: have = u.money_; break;
				case 1:
					foreach ( GuestData g in app.guestData_ )
					{
						have += g.state_ == 1 && g.charaType_ == 0 ? 1 : 0;
					}
					break;
				case 2: have = u.gameDataList_.Size(); break;
				case 3: have = u.popular_; break;
				case 4: have = u.heart_; break;
				case 5: have = u.clerkList_.Size(); break;
				case 6: have = u.gameMachineList_.Size(); break;
				case 7:
					foreach ( ActivityData a in app.activityData_ )
					{
						have += a.state_ == 1 ? 1 : 0;
					}
					break;
				case 8: have = u.tmTotalData_[1]; break;
				case 9:
					for ( int j = 0 ; j < u.gameDataList_.Size() ; j++ )
					{
						have += ( (GameData)u.gameDataList_.ElementAt( j ) ).IsDevelopGameData() ? 1 : 0;
					}
					break;
				case 10: have = u.grNum_; break;
				}
				rankUpTerm_ch[i] = have >= values_[i];
			}
		}

		public static void UpRank()
		{
			MyFormBase.udat_.nowRank_++;
		}
	}
}
