using System.Collections.Generic;
using form;
using game;
using java.util;
using main;

namespace data
{
	/// <summary>The user's shop: money, hearts, what it owns, its people and its running work.</summary>
	public class UserData
	{
		// Not 0 lets the town rank rise without its terms; 0 in play.
		public static int rankup_ok = 0;

		public int money_ = 30000;
		public int heart_ = 100;
		public int popular_;
		public int develPoint_;
		public int[] activityMeter_ = new int[2];
		public int eventFlg_;
		public HashSet<int> alreadyEvent_ = new HashSet<int>();
		public int nowRank_;

		// The tournament: 0 its state, 2 its TMData, 9 a result waiting for the tally.
		public int[] tm_ = new int[10];
		public Vector[] playerList_;
		// 0 played, 1 won, 2 played without a win in a row, 3 points, 4 best rank, 5 rating,
		// 6 to 12 wins by displayed rank
		public int[] tmTotalData_ = new int[13];

		public Vector activityCapList_ = new Vector();
		public int[] activityCapData_ = new int[1];
		public GameData vacanceGame_;
		public int[] grData_ = { -1 };
		public int grNum_;

		public GameData develGame_;
		public Vector develBtmItemList_ = new Vector();
		public int[] ary_develAdd_ = new int[12];
		public int[] develParam_ = new int[4];

		public Vector gameDataList_ = new Vector();
		public Vector gameMachineList_ = new Vector();
		public Vector clerkList_ = new Vector();
		public Vector guestList_ = new Vector();	// the guests walking in the town

		/// <summary>A new shop: the starting games placed as machines, the clerks and guests who have appeared in town.</summary>
		public UserData( AppData app )
		{
			MyFormBase.udat_ = this;
			tmTotalData_[5] = 50;
			foreach ( int[] s in app.startGames_ )
			{
				GameData g = BaseGameData.GetGame( s[0] );
				g.setInfo_ = s[1] == 0 ? 1 : 0;
				for ( int i = 0 ; i < s[1] ; i++ )
				{
					gameMachineList_.AddElement( new GameMachine( g ) );
				}
			}
			foreach ( GuestData guest in app.guestData_ )
			{
				if ( guest.state_ == 1 )
				{
					( guest.charaType_ == 1 ? clerkList_ : guestList_ ).AddElement( new Human( guest ) );
				}
			}
		}

		public void AddHeart( int heart ) { heart_ += heart; }
		public void SubHeart( int heart ) { heart_ -= heart; }
		public bool ChPayHeart( int heart ) { return heart_ >= heart; }

		public void AddPopularActBonus( int value ) { popular_ += value; }
		public void AddActivityMeter( int kind, int value ) { activityMeter_[kind] += value; }
		public void AddDevelPoint( int value ) { develPoint_ += value; }

		public void OnEventFlg( int flg ) { eventFlg_ |= flg; }
		public void OffEventFlg( int flg ) { eventFlg_ &= ~flg; }

		public void BuyItem2( ItemData item, int num )
		{
			MyFormBase.apdat_.SubMoney( item.GetPrice( 0 ) * num, 1 );
			item.AddItem( num );
		}

		public void SellItem2( ItemData item, int num )
		{
			MyFormBase.apdat_.AddMoney( item.GetPrice( 1 ) * num, 2 );
			item.haveNum_ -= num;
		}

		/// <summary>The items the user holds have been seen: their new marks go.</summary>
		public void RefreshNewItem()
		{
			foreach ( ItemData item in MyFormBase.apdat_.itemData_ )
			{
				if ( item.haveNum_ > 0 )
				{
					item.new_ = false;
				}
			}
		}

		public void RefreshNew_item() { RefreshNewItem(); }

		public void RefreshNew_spCornerData()
		{
			foreach ( SpCornerData sp in MyFormBase.apdat_.spCornerData_ )
			{
				sp.new_ = false;
			}
		}

		public void AddTmDataPoint( int result ) { tmTotalData_[3] += result; }

		/// <summary>
		/// Enters the guest in the tournament: the user's entrant first, three opponents drawn
		/// from the other guests who may enter, the appeared ones before the rest.
		/// </summary>
		public void StartTm( TMData tData, GuestData guest )
		{
			AppData app = MyFormBase.apdat_;
			List<GuestData> pool = new List<GuestData>();
			List<GuestData> rest = new List<GuestData>();
			foreach ( GuestData g in app.guestData_ )
			{
				if ( g != guest && tData.IsEntryAble( g ) && !g.IsTmHoliday() )
				{
					( g.state_ == 1 ? pool : rest ).Add( g );
				}
			}
			Vector first = new Vector();
			first.AddElement( new int[] { 0, 1, guest.id_ } );
			for ( int i = 1 ; i < 4 ; i++ )
			{
				List<GuestData> from = pool.Count > 0 ? pool : rest;
				GuestData g = from[GameUtil.Random( from.Count )];
				from.Remove( g );
				first.AddElement( new int[] { i, 0, g.id_ } );
			}
			playerList_ = new Vector[] { first, new Vector(), new Vector() };
			tm_ = new int[10];
			tm_[0] = 1;
			tm_[2] = System.Array.IndexOf( app.tmData_, tData );
			tData.tm_[4] = 1;
		}

		/// <summary>
		/// One step of the tournament. Each state lasts some steps (the trophy screens 9 and 19
		/// longer); the semi-final is played on reaching 8 and the final on reaching 18. Out in
		/// the semi-final ends at 12, out in the final at 22, the win at 25 after the trophy; a
		/// one-match tournament's one match counts as its final. Returns true on the step on
		/// which it ends.
		/// </summary>
		public bool Update_tm()
		{
			if ( ++tm_[1] < ( tm_[0] == 9 || tm_[0] == 19 ? 30 : 5 ) )
			{
				return false;
			}
			tm_[1] = 0;
			// After a trophy screen the count leaps over the end state that a loss would have given.
			tm_[0] += tm_[0] == 9 || tm_[0] == 19 ? 4 : 1;
			if ( tm_[0] == 8 || tm_[0] == 18 )
			{
				int round = tm_[0] == 8 ? 0 : 1;
				Vector now = playerList_[round];
				for ( int i = 0 ; i + 1 < now.Size() ; i += 2 )
				{
					int[] a = (int[])now.ElementAt( i );
					int[] b = (int[])now.ElementAt( i + 1 );
					bool aWins = TournamentManager.GetInstance().PlayMatch( MyFormBase.apdat_.guestData_[a[2]], MyFormBase.apdat_.guestData_[b[2]], a[1] == 1 );
					playerList_[round + 1].AddElement( aWins ? a : b );
					if ( i == 0 && MyFormBase.apdat_.tmData_[tm_[2]].IsOneMatch() )
					{
						break;
					}
				}
				if ( !TournamentManager.GetInstance().IsWin1P() )
				{
					tm_[0] = round == 0 ? 12 : 22;
				}
				else if ( MyFormBase.apdat_.tmData_[tm_[2]].IsOneMatch() )
				{
					tm_[0] = 18;
				}
			}
			if ( tm_[0] == 12 || tm_[0] == 22 || tm_[0] == 25 )
			{
				tm_[9] = 1;
				return true;
			}
			return false;
		}

		public GameData GetVacanceGameData() { return vacanceGame_ != null ? vacanceGame_ : (GameData)gameDataList_.ElementAt( 0 ); }

		public GameData GetGameRoomGameData() { return (GameData)gameDataList_.ElementAt( System.Math.Max( grData_[0], 0 ) ); }

		public GameData GetGameDevelGameData() { return develGame_; }

		public void ChangeDevelParamState( int state ) { develParam_[3] = state; }

		// What the concepts of the development cost.
		public int GetDevelItemCost()
		{
			int cost = 0;
			for ( int i = 0 ; i < develBtmItemList_.Size() ; i++ )
			{
				cost += ( (ItemData)develBtmItemList_.ElementAt( i ) ).GetPrice( 0 );
			}
			return cost;
		}

		public Human GetCharaInTownFromCharaInfoWindow( GuestData guest )
		{
			foreach ( Vector v in new Vector[] { clerkList_, guestList_ } )
			{
				for ( int i = 0 ; i < v.Size() ; i++ )
				{
					Human h = (Human)v.ElementAt( i );
					if ( h.GetCharaData() == guest )
					{
						return h;
					}
				}
			}
			return null;
		}

		public void AppearClerk( GuestData guest, bool b )
		{
			guest.ChangeState( 1 );
		}
	}
}
