using bririlin.unity.surface;
using form;
using game;

namespace data
{
	/// <summary>A guest or a clerk of the town: looks, parameters, money, friends, tournament record.</summary>
	public class GuestData
	{
		public static readonly string[] PARAM_NAME = { "ｹﾞｰﾑ", "ﾊﾟﾜｰ", "ﾃｸﾆｯｸ", "ﾗｯｸ" };

		public const int FACEDATAIDX_00_GENDER	= 0;
		public const int FACEDATAIDX_01_IMGID	= 1;
		public const int FACEDATAIDX_02_INDEX	= 2;

		public int id_;
		public string name_;
		public int charaType_;	// 0 guest, 1 clerk
		public int gender_;
		public int generation_;
		public int faceImg_;
		public int faceIndex_;
		public int bodyImg_;
		public int tmUseChara_;
		public int[] param_ = new int[4];
		public int state_;	// 0 not yet appeared, 1 appeared
		public bool new_;
		public int uniform_;
		public int gameLv_;
		public int[] medal_ = new int[1];
		public int[] tmResult_ = new int[2];	// wins, losses
		public int[] gameFavor_;	// by base game
		public bool isJoinGameRoom_;	// has joined a game room
		public int playMoney_;
		public int playMoneyAdd_goodFriend_;
		public int[] goodFriend_;	// friendship with each guest
		public bool[] goodFriend_appearWin_;
		public int[] clerkData_ = new int[3];	// pay, service, cleaning
		public int clerkPopular_;
		public int battleExp_;
		public int tmHoliday_;
		public int[] ufoGet_;	// UFO prizes won, by item
		public string execsScript_appear;

		// guest,id,name,charaType,gender,generation,faceImg,faceIndex,bodyImg,tmUseChara,p0,p1,p2,p3,state,playMoney,pay,service,cleaning,gameLv,appearScript,tmHoliday,favour by base game (a|b|...),friends (id:friendship|...),medals,UFO prizes by item (a|b|...)
		public GuestData( string[] f )
		{
			id_ = int.Parse( f[0] );
			name_ = f[1];
			charaType_ = int.Parse( f[2] );
			gender_ = int.Parse( f[3] );
			generation_ = int.Parse( f[4] );
			faceImg_ = int.Parse( f[5] );
			faceIndex_ = int.Parse( f[6] );
			bodyImg_ = int.Parse( f[7] );
			tmUseChara_ = int.Parse( f[8] );
			for ( int i = 0 ; i < 4 ; i++ )
			{
				param_[i] = int.Parse( f[9 + i] );
			}
			state_ = int.Parse( f[13] );
			playMoney_ = int.Parse( f[14] );
			for ( int i = 0 ; i < 3 ; i++ )
			{
				clerkData_[i] = int.Parse( f[15 + i] );
			}
			gameLv_ = int.Parse( f[18] );
			execsScript_appear = f[19];
			tmHoliday_ = int.Parse( f[20] );
			goodFriend_ = new int[64];
			goodFriend_appearWin_ = new bool[64];
			gameFavor_ = Counts( f[21] );
			medal_[0] = int.Parse( f[23] );
			ufoGet_ = Counts( f[24] );
			// Friendship with each friend: a friend of 50 or more counts as a good friend.
			foreach ( string friend in f[22].Split( '|', System.StringSplitOptions.RemoveEmptyEntries ) )
			{
				string[] kv = friend.Split( ':' );
				goodFriend_[int.Parse( kv[0] )] = int.Parse( kv[1] );
				goodFriend_appearWin_[int.Parse( kv[0] )] = int.Parse( kv[1] ) >= 50;
			}
		}

		// A count for each index, written a|b|...
		private static int[] Counts( string field )
		{
			int[] counts = new int[64];
			string[] f = field.Split( '|', System.StringSplitOptions.RemoveEmptyEntries );
			for ( int i = 0 ; i < f.Length ; i++ )
			{
				counts[i] = int.Parse( f[i] );
			}
			return counts;
		}

		public static GuestData GetHeroData( int index )
		{
			// The heroes stand first in the master data.
			return MyFormBase.apdat_.guestData_[index];
		}

		/// <summary>The state changes; one who appears enters the town, once.</summary>
		public void ChangeState( int state )
		{
			state_ = state;
			if ( state == 1 )
			{
				new_ = true;
				UserData u = MyFormBase.udat_;
				if ( u.GetCharaInTownFromCharaInfoWindow( this ) == null )
				{
					( charaType_ == 1 ? u.clerkList_ : u.guestList_ ).AddElement( new Human( this ) );
				}
			}
		}

		public int GetParam( int index ) { return param_[index]; }

		public int Get1PlayMoney( bool withFriend )
		{
			return playMoney_ + ( withFriend ? playMoneyAdd_goodFriend_ : 0 );
		}

		// kind 0 is the friendship bonus, any other the base play money.
		public void AddPlayMoney( int money, int kind )
		{
			if ( kind == 0 )
			{
				playMoneyAdd_goodFriend_ += money;
			}
			else
			{
				playMoney_ += money;
			}
		}

		public void Draw_goodFriendNum( Graphics g, int x, int y )
		{
			int n = 0;
			foreach ( bool b in goodFriend_appearWin_ )
			{
				n += b ? 1 : 0;
			}
			MyFormBase.apdat_.DrawNumImage( g, 11, n, x, y, 0, 2 );
		}

		public static int GetGoodFriendBonusHeart( GuestData a, GuestData b )
		{
			return 5 + ( a.goodFriend_[b.id_] + b.goodFriend_[a.id_] ) / 10;
		}

		public static int GetGoodFriendBonusUpMoney( int kind, int amount )
		{
			return amount * ( kind + 1 );
		}

		public int GetClerkData( int index ) { return clerkData_[index]; }
		public int GetClerkPopular() { return clerkPopular_; }
		public void AddClerkPopular( int value ) { clerkPopular_ += value; }

		public void AddBattleExp( int exp ) { battleExp_ += exp; }

		// Strength in tournaments: the game and power parameters, the level and the experience.
		public int GetTmCharaEva()
		{
			return param_[0] + param_[1] + gameLv_ * 5 + battleExp_ / 10;
		}

		public static int GetTmCharaRankIndex( int eva )
		{
			return System.Math.Clamp( eva / 50, 0, 5 );
		}

		public bool IsTmHoliday() { return tmHoliday_ > 0; }

		public int GetActivityJoinCost() { return playMoney_ * 10; }

		// Hearts a guest asks to join the game room.
		public int GetGRCost() { return 5 + gameLv_; }

		// {kinds of prizes won, prizes won}
		public int[] GetUfoGetParam()
		{
			int kinds = 0;
			int total = 0;
			foreach ( int n in ufoGet_ )
			{
				kinds += n > 0 ? 1 : 0;
				total += n;
			}
			return new int[] { kinds, total };
		}
	}
}
