using form;

namespace data
{
	/// <summary>A tournament: its rank, prizes, level and counters.</summary>
	public class TMData
	{
		public int id_;
		public string name_;
		public int type_;
		public int dispRank_;
		public int rankUp_;
		public int prizeGuest_;
		public string execsScript_prize_;
		public int lv_;
		public bool oneMatch_;
		public int entryRank_;	// the highest strength rank that may enter
		public int money_;
		public int heart_;
		public int popular_;
		public int prizeItem_;	// the item a victory gives in the tally, -1 none
		public int state_;
		public int trophy_;
		// 0 played, 1 won, 2 win streak, 3 ended, 4 running
		public int[] tm_ = new int[5];

		// tm,id,name,type,dispRank,rankUp,prizeGuest,prizeScript,lv,oneMatch,entryRank,money,heart,popular,prizeItem
		public TMData( string[] f )
		{
			id_ = int.Parse( f[0] );
			name_ = f[1];
			type_ = int.Parse( f[2] );
			dispRank_ = int.Parse( f[3] );
			rankUp_ = int.Parse( f[4] );
			prizeGuest_ = int.Parse( f[5] );
			execsScript_prize_ = f[6];
			lv_ = int.Parse( f[7] );
			oneMatch_ = f[8] == "1";
			entryRank_ = int.Parse( f[9] );
			money_ = int.Parse( f[10] );
			heart_ = int.Parse( f[11] );
			popular_ = int.Parse( f[12] );
			prizeItem_ = int.Parse( f[13] );
		}

		public bool IsOneMatch() { return oneMatch_; }
		public void ChangeTrophy( int trophy ) { trophy_ = trophy; }
		public void ChangeState( int state ) { state_ = state; }

		public int GetTMLv( int kind, bool b ) { return lv_; }

		public int GetTournamentVictoryAddPopular() { return popular_; }
		public int GetTournamentVictoryMoney() { return money_; }
		public int GetTournamentVictoryHeart() { return heart_; }

		public bool IsEntryAble( GuestData guest )
		{
			return GuestData.GetTmCharaRankIndex( guest.GetTmCharaEva() ) <= entryRank_;
		}
	}

	/// <summary>A bonus for the tournament record: a prize once enough tournaments are won.</summary>
	public class TMBonusData
	{
		public int id_;
		public string name_;
		public int wins_;
		public int prize_type_;	// 0 hearts, 1 an item
		public int prize_num_;
		public int prize_dataId_;
		public int state_;	// 0 not yet, 1 due, 2 given

		// tmbonus,id,name,wins,prizeType,prizeNum,prizeDataId
		public TMBonusData( string[] f )
		{
			id_ = int.Parse( f[0] );
			name_ = f[1];
			wins_ = int.Parse( f[2] );
			prize_type_ = int.Parse( f[3] );
			prize_num_ = int.Parse( f[4] );
			prize_dataId_ = int.Parse( f[5] );
		}

		public void ChangeState( int state ) { state_ = state; }

		/// <summary>Opens the first bonus whose wins are reached and that is not given yet.</summary>
		public static void ChTMBonus()
		{
			foreach ( TMBonusData b in MyFormBase.apdat_.tmBonusData_ )
			{
				if ( b.state_ != 2 && MyFormBase.udat_.tmTotalData_[1] >= b.wins_ )
				{
					b.ChangeState( 1 );
					SubForm sub = new SubForm( 42 );
					sub.tmBonusData_ = b;
					MyFormBase.apdat_.Push( sub );
					return;
				}
			}
		}
	}
}
