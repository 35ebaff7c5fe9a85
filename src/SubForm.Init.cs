/*
 * Holds the sub-screens' type numbers, the indices into workI_, the keyframe tables of their
 * animations, and the state they share. A screen is built with only its type; its opener sets
 * fields such as guestData_, value1_ or gameMachine_ before pushing it. OnOpen then fills ary1,
 * ary2, ary3 or workI_ for that type. Update answers the small confirm screens and two guest lists
 * itself and hands every other type to Update2. The helpers at the end set the new game's manager,
 * make dialogs and add effects.
 */
using data;
using game;
using java.lang;
using java.util;
using main;
using surface;

namespace form
{
	/// <summary>
	/// The fields, constants and per-type set-up of the sub-screens.
	/// </summary>
	public partial class SubForm : MyFormBase
	{
		/// <summary>
		/// Type numbers passed to the constructor; some types are still written as bare numbers in
		/// the branches.
		/// </summary>
		public const int TYPE_DEVEL_NV_SELE_DEVELOPER	= 49;
		public const int TYPE_DEVEL_NV_SELE_ITEM		= 51;
		public const int TYPE_DEVEL_NV_ANIME			= 52;
		public const int TYPE_DEVEL_NV_ANIME_ITEM		= 53;
		public const int TYPE_DEVEL_NV_DEVELSTART		= 54;
		public const int TYPE_DEVEL_NV_PARAMUP			= 55;
		public const int TYPE_DEVEL_NV_NEWGAME			= 56;
		public const int TYPE_DEVEL_NV_LOCATIONTEST		= 58;
		public const int TYPE_APLAN_TOP_NEWVER			= 59;
		public const int TYPE_APLAN_TOP_NEWVER_P2		= 60;
		public const int TYPE_APLAN_TOP_FINISH			= 61;
		public const int TYPE_VACATION_TOP				= 62;
		public const int TYPE_ASSO_CHALLENGE_TOP		= 64;
		public const int TYPE_ASSO_CHALLENGE			= 65;
		public const int TYPE_ASSO_CHALLENGE_P2			= 66;
		public const int TYPE_ASSO_CHALLENGE_ANIME_NEWVER	= 67;
		public const int TYPE_ASSO_CHALLENGE_BONUS		= 68;
		public const int TYPE_AS_RANKUP_TOWN			= 69;
		public const int TYPE_AS_RANKUP_TOWN_ANIME		= 70;
		public const int TYPE_GAMEROOM2_TOP				= 71;
		public const int TYPE_GAMEROOM2_SELE_GAME		= 72;
		public const int TYPE_GAMEROOM2_SELE_GUEST		= 73;
		public const int TYPE_GAMEROOM2_SELE_GUESTADD	= 74;
		public const int TYPE_GAMEROOM2_FINISH			= 75;
		public const int TYPE_GAMEROOM2_FINISH_BONUS	= 76;
		public const int TYPE_GETGUEST_CAP_FINISH		= 78;
		public const int TYPE_GETGUEST_POPULAR_BUILD	= 79;
		public const int TYPE_CHARA_INFO_ITEMSELECT		= 81;
		public const int TYPE_CHARA_INFO_ITEMSELECT_UFO	= 82;
		public const int TYPE_CHARA_INFO_FAVORGAME_LIST	= 83;
		public const int TYPE_CHARA_INFO_GOODFRIEND_LIST	= 84;
		public const int TYPE_CLERK_MANAGE				= 85;
		public const int TYPE_CLERK_INFO2				= 86;
		public const int TYPE_CLERK_INFO_RECRUIT		= 87;
		public const int TYPE_TENANT_INFO_NEWVER		= 88;
		public const int TYPE_TENANT_INFO_ITEMSELECT_UFO	= 89;
		public const int TYPE_SHOPPING_TOP				= 91;
		public const int TYPE_SHOPPING_ITEMSELECT		= 92;
		public const int TYPE_SHOPPING_ITEMSELECT2		= 93;
		public const int TYPE_NEWGAME					= 94;
		public const int TYPE_GET_OBJ					= 95;
		public const int TYPE_GET_OBJ_TOGATHER			= 96;
		public const int TYPE_GET_OBJ_FROM_CHARA		= 97;
		public const int TYPE_GET_OBJ_FROM_AWARD		= 98;
		public const int TYPE_GET_OBJ_WIN				= 101;
		public const int TYPE_BEFRIEND_ACTIVITY			= 102;
		public const int TYPE_BEFRIEND5					= 103;
		public const int TYPE_BEFRIEND10				= 104;
		public const int TYPE_GENERATION_BONUSUP		= 105;
		public const int TYPE_GENERATION_ALLINFO		= 106;
		public const int TYPE_CHANGE_MAINFORM			= 107;
		public const int TYPE_GET_OBJ_FROM_AWARD_MANY	= 108;
		public const int TYPE_GET_OBJ_KUMAX				= 109;
		public const int TYPE_DEVEL_NV_COMPLETE			= 111;

		// Indices into workI_.
		public const int WORKI_DEVEL_PARAMUP_FINISHANIME	= 0;
		/// <summary>
		/// The setting entries and the new-game entries share indices 1 and 2; each screen uses
		/// only one of the two sets.
		/// </summary>
		public const int WORKI_SETTING_VALUE				= 1;
		public const int WORKI_SETTING_VALUE_INIT			= 2;
		public const int WORKI_SETTING_ARROW1_X				= 3;
		public const int WORKI_SETTING_ARROW1_Y				= 4;
		public const int WORKI_SETTING_ARROW2_X				= 5;
		public const int WORKI_SETTING_ARROW2_Y				= 6;
		public const int WORKI_NEWGAME_FACEINDEX			= 1;
		public const int WORKI_NEWGAME_BCHARAINDEX			= 2;

		// Keyframes of the screens' animations; the last page of a table waits for a confirm.
		public static readonly int[] ANIME_TM_BATTLE_RESULT_DATA = { 30, -1, -1, -1, 20, 30, 20, -1, 20, 40 };
		public static readonly int[] ANIME_TMBONUS = { 20, 40, 60 };
		/// <summary>
		/// The last keyframe, 60, is the length of each stage in Update_devel.
		/// </summary>
		public static readonly int[] ANIME_DEVEL = { 0, 20, 40, 60 };
		public static readonly int[] ANIME_DEVEL_RESULT = { 0, 10, 20, 30, 40 };
		/// <summary>
		/// One keyframe row for each stage of the town rank-up animation.
		/// </summary>
		public static readonly int[][] TOWNRANKUP_ANIME_ALL = { new int[] { 1, 40 }, new int[] { 10, 30, 60 }, new int[] { 1, 30 } };
		/// <summary>
		/// Update_anime times its first state by entry 1 (20 frames) and its second by entry 2
		/// minus entry 1 (also 20).
		/// </summary>
		public static readonly int[] MANYHUMAN_ANIME = { 0, 20, 40 };
		/// <summary>
		/// Only entry 1, 40 frames, is read, as the single state of the befriend animation.
		/// </summary>
		public static readonly int[] BEFRIEND_ANIME = { 0, 40, 40 };
		// The length of the scenes of Update_eventCommon.
		public const int EVENT_TIME = 60;

		/// <summary>
		/// Set once by the constructor; every branch of OnOpen, Update and Draw chooses by it.
		/// </summary>
		public int type_;
		public int page_;
		public int old_page_;
		public int scrollValue_;
		public int oldSelect_;
		public int value1_;
		public int value2_;
		public int value3_;
		public int frame2_;
		/// <summary>
		/// Sixteen scratch ints whose meaning changes with the type.
		/// </summary>
		public int[] workI_ = new int[16];
		/// <summary>
		/// The arrow positions; TYPE_NEWGAME replaces the whole array in OnOpen.
		/// </summary>
		public int[][] workI2_ = { new int[4], new int[4] };
		/// <summary>
		/// Holds the animation's state and its frame within that state; ChangeAnimeState resets the
		/// frame.
		/// </summary>
		public int[] animeData_ = new int[2];
		/// <summary>
		/// Holds the development's stage and its frame, advanced by Update_devel.
		/// </summary>
		public int[] devel_ = new int[2];
		/// <summary>
		/// The list the cursor walks and Draw shows.
		/// </summary>
		public Vector ary1 = new Vector();
		public Vector ary2 = new Vector();
		public Vector ary3 = new Vector();
		/// <summary>
		/// Set only for types 27 and 28, as one list per info type.
		/// </summary>
		public Vector[] arys;

		public ItemData itemData_;
		public TMData tmData_;
		public TMBonusData tmBonusData_;
		public GameData gameData_;
		public BaseGameData baseGameData_;
		public ActivityData activityData_;
		public HscData hscData_;
		public SpCornerData spCornerData_;
		public GuestData guestData_;
		public GameMachine gameMachine_;
		public int getObjType_;
		public int getObjValue_;
		public int getObjValue2_;

		public DialogForm dialog_;
		public SubForm subForm_;
		public bool isConfirm_;
		public int charaInfoChase_;
		public int humanCharaIndex_;
		public int humanCharaType_;
		/// <summary>
		/// Starts empty, so the event screen draws no lines until the array is filled.
		/// </summary>
		public string[] eventText_ = new string[0];
		public string helpMsg_ = string.Empty;
		public int shopMode_helpMsgCnt;
		public string err_method;

		/// <summary>
		/// Only the type is stored here; the lists are built in OnOpen, so callers set fields
		/// between construction and Push.
		/// </summary>
		public SubForm( int type )
		{
			type_ = type;
		}

		public override bool Update()
		{
			// Screens that other screens open and that only answer or close.
			if ( type_ == 10 || type_ == 18 || type_ == 21 )
			{
				// On type 21, the two keys that turn pages in Update_listCommon toggle select_
				// between 0 and 1.
				if ( type_ == 21 && ( canvas_.CheckKeyRepeat( 65536 ) || canvas_.CheckKeyRepeat( 262144 ) ) )
				{
					select_ = 1 - select_;
				}
				if ( canvas_.CheckKeyPulse( 1048576 ) || apdat_.IsPushSoftLabel( 3 ) )
				{
					// A confirm answers with select_, and back answers 1; the result of Pop is
					// returned.
					result_ = canvas_.CheckKeyPulse( 1048576 ) ? select_ : 1;
					return Pop();
				}
				return true;
			}
			// These two guest lists are handled here, and every other type goes to Update2.
			if ( type_ == 23 || type_ == 34 )
			{
				Update_guestSelectCommon( type_ );
				return true;
			}
			return Update2();
		}

		/// <summary>The set-up of each type, run when the form first opens, after its opener set its fields.</summary>
		public override void OnOpen()
		{
			// Soft label 3 is the back label that the list and dialog code checks.
			SetSoftLabel( AppData.softLabels_[0], AppData.softLabels_[3], null, null );
			if ( type_ == 26 )
			{
				foreach ( ItemData item in apdat_.itemData_ )
				{
					if ( item.haveNum_ > 0 )
					{
						ary1.AddElement( item );
					}
				}
			}
			else if ( type_ == TYPE_SHOPPING_ITEMSELECT )
			{
				// The shop lists every item, and its long help counts 90 frames down before
				// UpdateHelpMsg swaps in the short one.
				foreach ( ItemData item in apdat_.itemData_ )
				{
					ary1.AddElement( item );
				}
				helpMsg_ = LT( value1_ == 0 ? "お店で使うアイテムを買えます<br>左右でページを切り替えます" : "持っているアイテムを売れます<br>左右でページを切り替えます" );
				shopMode_helpMsgCnt = 90;
			}
			else if ( type_ == TYPE_SHOPPING_ITEMSELECT2 )
			{
				// The quantity to buy or sell starts at one.
				value2_ = 1;
			}
			else if ( type_ == 34 || type_ == 23 || type_ == 24 || type_ == 77 || type_ == TYPE_GETGUEST_CAP_FINISH || type_ == TYPE_GETGUEST_POPULAR_BUILD
					|| type_ == TYPE_DEVEL_NV_SELE_DEVELOPER || type_ == TYPE_CLERK_MANAGE || type_ == TYPE_CLERK_INFO_RECRUIT || type_ == TYPE_CHARA_INFO_GOODFRIEND_LIST
					|| type_ == TYPE_ASSO_CHALLENGE_P2 )
			{
				// The tournament's entrants, the guests in town (also the challenge's), the guests
				// who arrive now, the clerks, the clerks to hire, or the friends of guestData_.
				bool clerk = type_ == TYPE_DEVEL_NV_SELE_DEVELOPER || type_ == TYPE_CLERK_MANAGE || type_ == TYPE_CLERK_INFO_RECRUIT;
				// The arriving and recruitable types look for guests in state 0, and the others
				// for state 1.
				int state = type_ == 77 || type_ == TYPE_GETGUEST_CAP_FINISH || type_ == TYPE_GETGUEST_POPULAR_BUILD || type_ == TYPE_CLERK_INFO_RECRUIT ? 0 : 1;
				foreach ( GuestData guest in apdat_.guestData_ )
				{
					// The friend list takes only guests with a positive goodFriend_ count,
					// whatever their state. Type 34 ignores charaType_. The clerk types need
					// charaType_ 1 and the rest need 0.
					if ( type_ == TYPE_CHARA_INFO_GOODFRIEND_LIST ? guestData_.goodFriend_[guest.id_] > 0
							: guest.state_ == state && ( type_ == 34 || guest.charaType_ == ( clerk ? 1 : 0 ) ) )
					{
						ary1.AddElement( guest );
					}
				}
				// Type 24 also gets the indices 0 to 3 in ary2.
				for ( int i = 0 ; type_ == 24 && i < 4 ; i++ )
				{
					ary2.AddElement( new JInteger( i ) );
				}
			}
			else if ( type_ == TYPE_CLERK_INFO2 )
			{
				// The uniforms; the cursor on the one the clerks wear.
				for ( int i = 0 ; i < 4 ; i++ )
				{
					ary1.AddElement( i );
				}
				// The cursor starts on the uniform the clerks wear now.
				value1_ = guestData_.uniform_;
			}
			else if ( type_ == TYPE_CHARA_INFO_ITEMSELECT || type_ == TYPE_CHARA_INFO_ITEMSELECT_UFO )
			{
				foreach ( ItemData item in apdat_.itemData_ )
				{
					// Only the items this guest has a positive ufoGet_ count for are listed.
					if ( guestData_.ufoGet_[item.id_] > 0 )
					{
						ary1.AddElement( item );
					}
				}
			}
			else if ( type_ == TYPE_CHARA_INFO_FAVORGAME_LIST )
			{
				// The best liked first.
				BaseGameData[] games = (BaseGameData[])apdat_.baseGameData_.Clone();
				int[] favor = new int[games.Length];
				for ( int i = 0 ; i < games.Length ; i++ )
				{
					// Negated likings sort ascending to give the best liked first. Likings 5, 30
					// and 12 become keys -5, -30 and -12, so the order is 30, 12, 5.
					favor[i] = -guestData_.gameFavor_[games[i].id_];
				}
				// Array.Sort with two arrays reorders games by the keys in favor.
				System.Array.Sort( favor, games );
				foreach ( BaseGameData game in games )
				{
					ary1.AddElement( game );
				}
			}
			else if ( type_ == TYPE_BEFRIEND_ACTIVITY )
			{
				// What the two share: the generation (kind 0), the gender (1), the favourite game (2).
				GuestData a = apdat_.guestData_[value1_];
				// value1_ and value2_ index the two guests; each shared trait adds a pair of kind
				// and amount: 5, 5 or 10.
				GuestData b = apdat_.guestData_[value2_];
				if ( a.generation_ == b.generation_ )
				{
					ary2.AddElement( new int[] { 0, 5 } );
				}
				if ( a.gender_ == b.gender_ )
				{
					ary2.AddElement( new int[] { 1, 5 } );
				}
				if ( FavoriteGame( a ) == FavoriteGame( b ) )
				{
					ary2.AddElement( new int[] { 2, 10 } );
				}
			}
			else if ( type_ == 44 || type_ == TYPE_GAMEROOM2_SELE_GAME )
			{
				for ( int i = 0 ; i < udat_.gameDataList_.Size() ; i++ )
				{
					ary1.AddElement( udat_.gameDataList_.ElementAt( i ) );
				}
			}
			else if ( type_ == 45 || type_ == TYPE_GAMEROOM2_SELE_GUEST )
			{
				SetCapList();
			}
			else if ( type_ == 46 || type_ == TYPE_GAMEROOM2_SELE_GUESTADD )
			{
				// Only guests who can join and are not yet participants.
				ary1 = GetJoinAbleGuests();
			}
			else if ( type_ == TYPE_APLAN_TOP_NEWVER || type_ == TYPE_VACATION_TOP )
			{
				// The plan lists the activities the rank allows; the vacation every one that has appeared.
				foreach ( ActivityData act in apdat_.activityData_ )
				{
					if ( act.state_ == 1 && ( type_ == TYPE_VACATION_TOP || act.appearRank_ <= udat_.nowRank_ ) )
					{
						ary1.AddElement( act );
					}
				}
			}
			else if ( type_ == 48 && udat_.develGame_ == null )
			{
				// A new development is made only when none is running, so one already under way is
				// kept.
				udat_.develGame_ = new GameData( 0, 0 );
				udat_.develGame_.develop_ = true;
			}
			else if ( type_ == 50 )
			{
				foreach ( BaseGameData baseData in apdat_.baseGameData_ )
				{
					ary1.AddElement( baseData );
				}
			}
			else if ( type_ == TYPE_DEVEL_NV_SELE_ITEM )
			{
				foreach ( ItemData item in apdat_.itemData_ )
				{
					// Items already chosen are left out, so the same item cannot be picked twice
					// through this list.
					if ( item.haveNum_ > 0 && !udat_.develBtmItemList_.Contains( item ) )
					{
						ary1.AddElement( item );
					}
				}
			}
			else if ( type_ == TYPE_DEVEL_NV_ANIME )
			{
				// A gauge step for each parameter the development raises: {start frame, target, amount, type}.
				for ( int i = 0 ; i < 4 ; i++ )
				{
					if ( udat_.ary_develAdd_[i] != 0 )
					{
						// Steps start at frames 10, 20 and so on, in the order of the nonzero
						// parameters. With additions 3, 0, 5 and 2, parameter 0 starts at 10,
						// parameter 2 at 20 and parameter 3 at 30, and Update_anime then runs the
						// gauge to frame 50.
						ary2.AddElement( new int[] { 10 + 10 * ary2.Size(), 0, udat_.ary_develAdd_[i], i } );
					}
				}
			}
			else if ( type_ == TYPE_DEVEL_NV_LOCATIONTEST )
			{
				// What the game in development would earn a day: its price by its appeal.
				GameData game = udat_.GetGameDevelGameData();
				// Parameter 0 times the sum of parameters 1 and 2 and their additions, divided by
				// 100 with truncation: 200 times (30 + 20 + 10 + 5) over 100 gives 130.
				workI_[0] = game.param_[0] * ( game.param_[1] + game.param_[2] + udat_.ary_develAdd_[1] + udat_.ary_develAdd_[2] ) / 100;
			}
			else if ( type_ == TYPE_ASSO_CHALLENGE_TOP )
			{
				foreach ( HscData hsc in apdat_.hscData_ )
				{
					ary1.AddElement( hsc );
				}
			}
			else if ( type_ == TYPE_AS_RANKUP_TOWN )
			{
				apdat_.rankUpTerm_[udat_.nowRank_].CheckTerms();
			}
			else if ( type_ == 39 )
			{
				// The tally of the tournament just played: the points of the rounds won, the best
				// combo and the victory, counted into workI_[7]; the experience they give, filling the
				// entrant's gauge (in tens) on page 7; the hearts; an item for a victory where the tournament has one.
				TMData tData = apdat_.tmData_[udat_.tm_[2]];
				// The first entry of playerList_[0] is the player. A victory is tm_[0] equal to
				// 25.
				int[] player = (int[])udat_.playerList_[0].ElementAt( 0 );
				bool win = udat_.tm_[0] == 25;
				// The player wins two rounds on a victory outside a single-match tournament, one
				// round if listed in playerList_[1], and none otherwise.
				int rounds = udat_.playerList_[1].Contains( player ) ? ( win && !tData.IsOneMatch() ? 2 : 1 ) : 0;
				workI_[0] = rounds * tData.lv_;
				workI_[1] = TournamentManager.GetInstance().comboNumMax_ * 10;
				workI_[2] = win ? tData.lv_ * 2 : 0;
				// For level 10, two rounds, a best combo of 3 and a victory, the points are 20, 30
				// and 20, totalling 70. That gives workI_[8] 14, workI_[11] 1 and workI_[9] 3.
				int total = workI_[0] + workI_[1] + workI_[2];
				workI_[8] = total / 5;
				workI_[10] = apdat_.guestData_[player[2]].battleExp_ / 10;
				workI_[11] = workI_[8] / 10;
				workI_[9] = total / 20;
				// A negative prizeItem_ means the tournament gives no item.
				itemData_ = win && tData.prizeItem_ >= 0 ? apdat_.itemData_[tData.prizeItem_] : null;
			}
			else if ( type_ == 41 )
			{
				foreach ( TMBonusData bonus in apdat_.tmBonusData_ )
				{
					ary1.AddElement( bonus );
				}
			}
			else if ( type_ == 27 || type_ == 28 )
			{
				// 27: the placed machines by their game's info type, a page each; 28: all of them.
				arys = new Vector[] { new Vector(), new Vector(), new Vector(), new Vector() };
				for ( int i = 0 ; i < udat_.gameMachineList_.Size() ; i++ )
				{
					GameMachine machine = (GameMachine)udat_.gameMachineList_.ElementAt( i );
					// GetInfoType must return 0 to 3 to index arys.
					arys[machine.GetBaseGameData().GetInfoType()].AddElement( machine );
					ary1.AddElement( machine );
					if ( machine == gameMachine_ )
					{
						// The cursor starts on the machine that was passed in, or stays at 0 if it
						// is not found.
						select_ = oldSelect_ = i;
					}
				}
				// Needs at least one placed machine, since it reads the element under the cursor.
				value1_ = ( (GameMachine)ary1.ElementAt( select_ ) ).gameDifficult_;
			}
			else if ( type_ == 29 || type_ == 90 )
			{
				// The level (for every machine: normal), its starting value and the arrows beside it.
				workI_[WORKI_SETTING_VALUE] = workI_[WORKI_SETTING_VALUE_INIT] = type_ == 90 ? gameMachine_.gameDifficult_ : 2;
				workI_[WORKI_SETTING_ARROW1_X] = 70;
				workI_[WORKI_SETTING_ARROW2_X] = 170;
				workI_[WORKI_SETTING_ARROW1_Y] = workI_[WORKI_SETTING_ARROW2_Y] = 100;
			}
			else if ( type_ == TYPE_TENANT_INFO_NEWVER )
			{
				// The pages: the game, its parameters, its popularity.
				for ( int i = 0 ; i < 3 ; i++ )
				{
					ary3.AddElement( new JInteger( i ) );
				}
			}
			else if ( type_ == TYPE_TENANT_INFO_ITEMSELECT_UFO && gameMachine_ != null )
			{
				// Only filled when a machine was passed in.
				foreach ( ItemData item in apdat_.itemData_ )
				{
					if ( item.haveNum_ > 0 )
					{
						ary1.AddElement( item );
					}
				}
			}
			else if ( type_ == 30 )
			{
				foreach ( SpCornerData sp in apdat_.spCornerData_ )
				{
					if ( sp.state_ == 1 )
					{
						ary1.AddElement( sp );
					}
				}
			}
			else if ( type_ == 31 || type_ == 32 || type_ == 33 )
			{
				// Type 32 looks up its corner by value1_; types 31 and 33 use the spCornerData_
				// they were given.
				foreach ( string page in ( type_ == 32 ? apdat_.spCornerData_[value1_] : spCornerData_ ).pages_ )
				{
					ary1.AddElement( page );
				}
			}
			else if ( type_ == TYPE_NEWGAME )
			{
				GuestData hero = GuestData.GetHeroData( 0 );
				for ( int i = 0 ; i < apdat_.faceData_.Length ; i++ )
				{
					int[] face = apdat_.faceData_[i];
					ary1.AddElement( face );
					// The face row starts on the manager's current face, or at 0 if none matches.
					if ( face[GuestData.FACEDATAIDX_01_IMGID] == hero.faceImg_ && face[GuestData.FACEDATAIDX_02_INDEX] == hero.faceIndex_ )
					{
						workI_[WORKI_NEWGAME_FACEINDEX] = i;
					}
				}
				for ( int i = 0 ; i < apdat_.actChara_.Length ; i++ )
				{
					ary2.AddElement( apdat_.actChara_[i] );
					if ( apdat_.actChara_[i].id_ == hero.tmUseChara_ )
					{
						// The battle character row starts on the manager's tmUseChara_.
						workI_[WORKI_NEWGAME_BCHARAINDEX] = i;
					}
				}
				// The arrows beside the face row and the battle character row: left x, y, right x, y.
				workI2_ = new int[][] { new int[] { 60, 110, 180, 110 }, new int[] { 60, 134, 180, 134 } };
			}
		}

		/// <summary>
		/// Returns the index of the highest liking; on a tie the first one wins, so 3, 7, 7 gives
		/// 1.
		/// </summary>
		private int FavoriteGame( GuestData guest )
		{
			int best = 0;
			for ( int i = 1 ; i < guest.gameFavor_.Length ; i++ )
			{
				if ( guest.gameFavor_[i] > guest.gameFavor_[best] )
				{
					best = i;
				}
			}
			return best;
		}

		public DialogForm MakeDialog( string message, string buttons )
		{
			return new DialogForm( message, buttons );
		}

		/// <summary>The help text of the shop counts down, then the short help stays.</summary>
		public void UpdateHelpMsg( int mode )
		{
			// Counts only from a positive value; reaching zero swaps the text once, and later
			// calls do nothing.
			if ( shopMode_helpMsgCnt > 0 && --shopMode_helpMsgCnt == 0 )
			{
				SetHelpMsgInit( mode );
			}
		}

		public void SetHelpMsgInit( int mode )
		{
			// Mode 0 selects the first message, and any other mode the second.
			helpMsg_ = LT( mode == 0 ? "買う商品を選んでください" : "売る商品を選んでください" );
		}

		public void OnFinishMethod_SetNewGameName( string text )
		{
			apdat_.frmTitle_.newGameName_ = text;
		}

		public void OnFinishMethod_SetCharaName( string text )
		{
			GuestData.GetHeroData( 0 ).name_ = text;
		}

		/// <summary>The new shop's manager takes the name (null keeps it), face and battle character.</summary>
		public void SetNewGameCharaInfo( string name, int faceImg, int faceIndex, int gender, int tmUseChara )
		{
			GuestData hero = GuestData.GetHeroData( 0 );
			// A null name keeps the current one; the face, gender and battle character are always
			// replaced.
			hero.name_ = name != null ? name : hero.name_;
			hero.faceImg_ = faceImg;
			hero.faceIndex_ = faceIndex;
			hero.gender_ = gender;
			hero.tmUseChara_ = tmUseChara;
		}

		public void AddEffectAnime( int kind, int x, int y, int a, int b )
		{
			// The effect is added with no extra data.
			GameView.GetInstance().AddEffect( kind, x, y, a, null );
		}

		public void AddEffectVStop( int kind, int x, int y, int a, int icon, int value, int valueType )
		{
			// The icon, value and value type are packed into one array as the effect's data.
			GameView.GetInstance().AddEffect( kind, x, y, a, new int[] { icon, value, valueType } );
		}
	}
}
