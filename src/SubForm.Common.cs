using data;
using game;
using java.lang;
using java.util;
using main;

namespace form
{
	/// <summary>
	/// The list screens that many types share, and the scenes and steps the screens call.
	/// </summary>
	public partial class SubForm : MyFormBase
	{
		/// <summary>
		/// The cursor over ary1 with wrap-around, five rows in view, left and right over the pages,
		/// back closes. Returns true on a confirm over a non-empty list.
		/// </summary>
		private bool Update_listCommon( int pageCount )
		{
			int count = ary1.Size();
			if ( count > 0 )
			{
				if ( canvas_.CheckKeyRepeat( 131072 ) )
				{
					select_ = ( select_ + count - 1 ) % count;
				}
				if ( canvas_.CheckKeyRepeat( 524288 ) )
				{
					select_ = ( select_ + 1 ) % count;
				}
			}
			if ( canvas_.CheckKeyRepeat( 65536 ) )
			{
				page_ = ( page_ + pageCount - 1 ) % pageCount;
			}
			if ( canvas_.CheckKeyRepeat( 262144 ) )
			{
				page_ = ( page_ + 1 ) % pageCount;
			}
			if ( scrollValue_ > select_ )
			{
				scrollValue_ = select_;
			}
			if ( scrollValue_ + 5 <= select_ )
			{
				scrollValue_ = select_ - 5 + 1;
			}
			if ( canvas_.CheckKeyPulse( 1048576 ) )
			{
				return count > 0;
			}
			if ( apdat_.IsPushSoftLabel( 3 ) )
			{
				Pop();
			}
			return false;
		}

		public void Update_guestSelectCommon( int type )
		{
			int pages = type == 34 ? 3 : type == TYPE_CLERK_MANAGE || type == TYPE_GAMEROOM2_FINISH_BONUS ? 2 : type == TYPE_CHARA_INFO_GOODFRIEND_LIST || type == TYPE_DEVEL_NV_SELE_DEVELOPER ? 1 : 4;
			if ( type == 45 || type == TYPE_GAMEROOM2_SELE_GUEST )
			{
				SetCapList();
			}
			if ( !Update_listCommon( pages ) )
			{
				return;
			}
			if ( type == 45 || type == TYPE_GAMEROOM2_SELE_GUEST )
			{
				int guestIdx = ( (JInteger)ary1.ElementAt( select_ ) ).IntValue();
				if ( guestIdx == -1 )
				{
					Push( new SubForm( type + 1 ) );
				}
				else if ( guestIdx == -2 )
				{
					Proc_activityCapListSuffle();
					SetCapList();
				}
			}
			else if ( type == 46 || type == TYPE_GAMEROOM2_SELE_GUESTADD )
			{
				udat_.activityCapList_.AddElement( ary1.ElementAt( select_ ) );
				Pop();
			}
			else if ( type == TYPE_GAMEROOM2_FINISH_BONUS )
			{
				Pop();
			}
			else if ( type == 23 || type == TYPE_CLERK_MANAGE )
			{
				SubForm sub = new SubForm( type == 23 ? 80 : TYPE_CLERK_INFO2 );
				sub.guestData_ = (GuestData)ary1.ElementAt( select_ );
				Push( sub );
			}
			else if ( type == TYPE_DEVEL_NV_SELE_DEVELOPER )
			{
				udat_.develParam_[0] = ( (GuestData)ary1.ElementAt( select_ ) ).id_;
				Pop();
			}
			if ( type == 34 )
			{
				GuestData guest = (GuestData)ary1.ElementAt( select_ );
				if ( tmData_.IsEntryAble( guest ) && !guest.IsTmHoliday() )
				{
					udat_.StartTm( tmData_, guest );
					Push( new SubForm( 38 ) );
					Pop();
				}
			}
		}

		// The participants as guest indices, then "invite" (-1) and "leave it to me" (-2).
		private void SetCapList()
		{
			ary1 = new Vector();
			for ( int i = 0 ; i < udat_.activityCapList_.Size() ; i++ )
			{
				ary1.AddElement( new JInteger( ( (GuestData)udat_.activityCapList_.ElementAt( i ) ).id_ ) );
			}
			ary1.AddElement( new JInteger( -1 ) );
			ary1.AddElement( new JInteger( -2 ) );
		}

		public void Update_gameSelectCommon( int type )
		{
			if ( !Update_listCommon( 1 ) )
			{
				return;
			}
			if ( type == 44 )
			{
				udat_.vacanceGame_ = (GameData)ary1.ElementAt( select_ );
				Pop();
			}
			else if ( type == TYPE_GAMEROOM2_SELE_GAME )
			{
				udat_.grData_[0] = select_;
				Pop();
			}
			else if ( type == 50 )
			{
				udat_.develGame_ = new GameData( ( (BaseGameData)ary1.ElementAt( select_ ) ).id_, 0 );
				udat_.develGame_.develop_ = true;
				Pop();
			}
		}

		public void Update_itemSelectCommon( int type )
		{
			if ( !Update_listCommon( 1 ) )
			{
				return;
			}
			if ( type == TYPE_DEVEL_NV_SELE_ITEM )
			{
				udat_.develBtmItemList_.AddElement( ary1.ElementAt( select_ ) );
			}
			else if ( type == TYPE_TENANT_INFO_ITEMSELECT_UFO )
			{
				gameMachine_.prizeItem_ = (ItemData)ary1.ElementAt( select_ );
			}
			Pop();
		}

		public void Update_baseGameSelectCommon( int type )
		{
			if ( Update_listCommon( 1 ) )
			{
				Pop();
			}
		}

		public void Update_activitySelectCommon( int type )
		{
			if ( Update_listCommon( 1 ) )
			{
				SubForm sub = new SubForm( TYPE_APLAN_TOP_NEWVER_P2 );
				sub.activityData_ = (ActivityData)ary1.ElementAt( select_ );
				Push( sub );
			}
		}

		public void Update_vacationEventSelectCommon( int type )
		{
			if ( apdat_.IsPushSoftLabel( 3 ) )
			{
				dialog_ = MakeDialog( LT( "休暇を終わりにしますか" ), LT( BUTTONSTR_HAI_IIE ) );
				Push( dialog_ );
			}
			else if ( Update_listCommon( 1 ) )
			{
				SubForm sub = new SubForm( 43 );
				sub.activityData_ = (ActivityData)ary1.ElementAt( select_ );
				Push( sub );
			}
		}

		public void Update_hscTopSelectCommon( int type )
		{
			if ( Update_listCommon( 1 ) )
			{
				SubForm sub = new SubForm( TYPE_ASSO_CHALLENGE );
				sub.hscData_ = (HscData)ary1.ElementAt( select_ );
				Push( sub );
			}
		}

		/// <summary>Three different guests are chosen into ary2; the third opens the challenge.</summary>
		public void Update_3GuestSelectCommon( int type )
		{
			if ( !Update_listCommon( 1 ) || ary2.Contains( ary1.ElementAt( select_ ) ) )
			{
				return;
			}
			ary2.AddElement( ary1.ElementAt( select_ ) );
			if ( ary2.Size() == 3 )
			{
				SubForm sub = new SubForm( TYPE_ASSO_CHALLENGE_ANIME_NEWVER );
				sub.hscData_ = hscData_;
				sub.ary2 = ary2;
				Push( sub );
				Pop();
			}
		}

		/// <summary>
		/// A scene of EVENT_TIME frames; ok skips to its end. At the end it opens what follows and
		/// closes.
		/// </summary>
		public void Update_eventCommon( int type )
		{
			if ( canvas_.CheckKeyPulse( 1048576 ) )
			{
				frame_ = EVENT_TIME;
			}
			if ( frame_ < EVENT_TIME )
			{
				return;
			}
			SubForm sub = null;
			if ( type == 47 )
			{
				// The activity draws popularity by the participants' liking for its game, and
				// activity points by their number; four or more bring back a souvenir.
				GameData game = udat_.GetVacanceGameData();
				Vector guests = udat_.activityCapList_;
				sub = new SubForm( 40 );
				for ( int i = 0 ; i < guests.Size() ; i++ )
				{
					sub.value2_ += 1 + ( (GuestData)guests.ElementAt( i ) ).gameFavor_[game.baseGameDataId_] / 10;
				}
				sub.value3_ = guests.Size() * 5;
				sub.itemData_ = guests.Size() >= 4 ? apdat_.itemData_[0] : null;
			}
			else if ( type == TYPE_APLAN_TOP_NEWVER_P2 )
			{
				sub = new SubForm( TYPE_APLAN_TOP_FINISH );
				sub.activityData_ = activityData_;
			}
			else if ( type == TYPE_ASSO_CHALLENGE )
			{
				sub = new SubForm( TYPE_ASSO_CHALLENGE_P2 );
				sub.hscData_ = hscData_;
			}
			else if ( type == TYPE_ASSO_CHALLENGE_ANIME_NEWVER )
			{
				// The three guests' parameters and liking for the game: each full hundred a rank.
				int score = 0;
				for ( int i = 0 ; i < ary2.Size() ; i++ )
				{
					GuestData guest = (GuestData)ary2.ElementAt( i );
					score += guest.gameFavor_[hscData_.game_];
					for ( int p = 0 ; p < 4 ; p++ )
					{
						score += guest.GetParam( p );
					}
				}
				sub = new SubForm( TYPE_ASSO_CHALLENGE_BONUS );
				sub.hscData_ = hscData_;
				sub.value1_ = System.Math.Min( score / 100, HscData.RANKUP_ADDPRICE.Length - 1 );
			}
			else if ( type == TYPE_GAMEROOM2_FINISH )
			{
				// Each participant's parameter of the game rises by one, and more the more they like it.
				BaseGameData baseData = udat_.GetGameRoomGameData().GetBaseGameData();
				int param = baseData.gameRoomUpValue_[0];
				sub = new SubForm( TYPE_GAMEROOM2_FINISH_BONUS );
				for ( int i = 0 ; i < udat_.activityCapList_.Size() ; i++ )
				{
					GuestData guest = (GuestData)udat_.activityCapList_.ElementAt( i );
					int rise = 1 + guest.gameFavor_[baseData.id_] / 20 + GameUtil.Random( 3 );
					guest.param_[param] += rise;
					guest.isJoinGameRoom_ = true;
					sub.ary1.AddElement( guest );
					sub.ary2.AddElement( new int[] { guest.id_, param, rise } );
				}
			}
			Push( sub );
			Pop();
		}

		/// <summary>
		/// One frame of the screen's animation: animeData_[0] its state, animeData_[1] the frame in
		/// it; after the last state comes 999, done. Returns whether it is done.
		/// </summary>
		public bool Update_anime( int type )
		{
			int[] times;
			if ( type == TYPE_DEVEL_NV_ANIME )
			{
				// A frame of lead-in, then the gauge until 20 frames after its last step.
				int last = 0;
				for ( int i = 0 ; i < ary2.Size() ; i++ )
				{
					last = System.Math.Max( last, ( (int[])ary2.ElementAt( i ) )[0] );
				}
				times = new int[] { 1, last + 20 };
			}
			else if ( type == TYPE_BEFRIEND_ACTIVITY )
			{
				times = new int[] { BEFRIEND_ANIME[1] };
			}
			else
			{
				times = new int[] { MANYHUMAN_ANIME[1], MANYHUMAN_ANIME[2] - MANYHUMAN_ANIME[1] };
			}
			if ( animeData_[0] != 999 && ++animeData_[1] >= times[animeData_[0]] )
			{
				ChangeAnimeState( animeData_[0] + 1 < times.Length ? animeData_[0] + 1 : 999 );
			}
			return animeData_[0] == 999;
		}

		public void ChangeAnimeState( int state )
		{
			animeData_[0] = state;
			animeData_[1] = 0;
		}

		/// <summary>
		/// One frame of the development: stages 0 to 4 (devel_[0]), each played to the last
		/// keyframe of ANIME_DEVEL (devel_[1]). On its first frame it works out what the
		/// development adds: the developer's parameters and the concepts' count to the game's
		/// parameters, each concept to a generation's popularity by its price, and the
		/// developer's gender.
		/// </summary>
		public void Update_devel()
		{
			if ( devel_[0] == 0 && devel_[1] == 0 )
			{
				GuestData developer = apdat_.guestData_[udat_.develParam_[0]];
				int[] add = udat_.ary_develAdd_;
				System.Array.Clear( add );
				for ( int i = 0 ; i < 4 ; i++ )
				{
					add[i] = developer.GetParam( i ) / 5 + udat_.develBtmItemList_.Size() * 2;
				}
				for ( int i = 0 ; i < udat_.develBtmItemList_.Size() ; i++ )
				{
					ItemData item = (ItemData)udat_.develBtmItemList_.ElementAt( i );
					add[4 + item.id_ % 6] += 1 + item.price_ / 100;
				}
				add[10 + developer.gender_] += 5;
				udat_.ChangeDevelParamState( 1 );
			}
			if ( devel_[1] < ANIME_DEVEL[ANIME_DEVEL.Length - 1] )
			{
				devel_[1]++;
			}
			else if ( devel_[0] < 4 )
			{
				devel_[0]++;
				devel_[1] = 0;
				apdat_.PlaySe( 24 );
			}
		}

		/// <summary>A trial of the game in development: ok or back closes.</summary>
		public void Update_locationTest()
		{
			if ( canvas_.CheckKeyPulse( 1048576 ) || apdat_.IsPushSoftLabel( 3 ) )
			{
				Pop();
			}
		}

		/// <summary>The participants anew: up to four, at random from the guests who can join.</summary>
		public void Proc_activityCapListSuffle()
		{
			udat_.activityCapList_.RemoveAllElements();
			Vector free = GetJoinAbleGuests();
			for ( int i = 0 ; i < 4 && free.Size() > 0 ; i++ )
			{
				object guest = free.ElementAt( GameUtil.Random( free.Size() ) );
				free.RemoveElement( guest );
				udat_.activityCapList_.AddElement( guest );
			}
		}

		// The guests in town who are not yet participants.
		private Vector GetJoinAbleGuests()
		{
			Vector v = new Vector();
			foreach ( GuestData guest in apdat_.guestData_ )
			{
				if ( guest.state_ == 1 && guest.charaType_ == 0 && !udat_.activityCapList_.Contains( guest ) )
				{
					v.AddElement( guest );
				}
			}
			return v;
		}

		/// <summary>The finished development becomes an owned, developed game; its completion and naming follow.</summary>
		public void Proc_changeBuildState( GameData gameData, int uid )
		{
			gameData.num_ = 1;
			gameData.setInfo_ = 1;
			udat_.gameDataList_.AddElement( gameData );
			udat_.develGame_ = null;
			udat_.develBtmItemList_.RemoveAllElements();
			udat_.ChangeDevelParamState( 0 );
			foreach ( int type in new int[] { TYPE_DEVEL_NV_COMPLETE, TYPE_DEVEL_NV_NEWGAME } )
			{
				SubForm sub = new SubForm( type );
				sub.gameData_ = gameData;
				Push( sub );
			}
		}

		public void SetGameDataName1_onFinishMethod( string text )
		{
			if ( text.Length > 0 )
			{
				gameData_.name_ = text;
			}
		}

		public void SetGameDataName2_onFinishMethod( string text )
		{
			GameData gameData = gameMachine_ != null ? gameMachine_.GetGameData() : gameData_;
			if ( text.Length > 0 )
			{
				gameData.name_ = text;
			}
		}
	}
}
