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
			if ( !Update_listCommon( pages ) )
			{
				return;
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

		public void Update_gameSelectCommon( int type )
		{
			if ( !Update_listCommon( 1 ) )
			{
				return;
			}
		}

		public void Update_itemSelectCommon( int type )
		{
			if ( !Update_listCommon( 1 ) )
			{
				return;
			}
		}

		public void Update_baseGameSelectCommon( int type )
		{
			Update_listCommon( 1 );
		}

		public void Update_activitySelectCommon( int type )
		{
			Update_listCommon( 1 );
		}

		public void Update_vacationEventSelectCommon( int type )
		{
			Update_listCommon( 1 );
		}

		public void Update_hscTopSelectCommon( int type )
		{
			Update_listCommon( 1 );
		}

		public void Update_3GuestSelectCommon( int type )
		{
			Update_listCommon( 1 );
		}

		public void Update_eventCommon( int type )
		{
		}

		public bool Update_anime( int type )
		{
			return animeData_[0] == 999;
		}

		public void ChangeAnimeState( int state )
		{
			animeData_[0] = state;
			animeData_[1] = 0;
		}

		public void Update_devel()
		{
		}

		public void Update_locationTest()
		{
		}

		public void Proc_activityCapListSuffle()
		{
		}

		public void Proc_changeBuildState( GameData gameData, int uid )
		{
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
