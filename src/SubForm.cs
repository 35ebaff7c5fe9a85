/*
 * Runs one frame of a SubForm's input and animation logic, choosing the behaviour from type_. It
 * covers several flows: tournament progress and its end settlement, the staged tournament result
 * animation and bonus prizes, activity planning and payment, the game development menus and result
 * animations, and the town rank-up screen with its animation. Each branch reads keys from canvas_,
 * mutates the shared udat_ and apdat_ data, and advances this form's own frame_, page_, select_,
 * value1_/value2_ and workI_ state. To change screens it pushes new SubForms or pops itself. Any
 * type_ not handled here is passed on to Update3.
 */
using data;
using game;
using java.util;
using bririlin.common;
using kfw.panel;
using main;
using panel;
using System;
using bririlin.common.cfg;

namespace form
{
	public partial class SubForm : MyFormBase
	{
		/// <summary>
		/// Returns the Push or Pop result where a branch leaves through one, false when an action
		/// is refused after showing an event, and true otherwise.
		/// </summary>
		public bool Update2()
		{
			// Tournament in progress: Update_tm advances the match until it reports a scene
			// change, then the whole result settlement below runs in that same frame.
			if ( type_ == 38 )
			{
				if ( Config.DEBUG_CMD && canvas_.CheckKeyPulse( 1 ) )
				{
					return	formMan_.Push( new DebugForm() );
				}

				bool	b1 = false;
				bool	bTrophy	= false;
				// When udat_.tm_[0] is 9 or 19, bTrophy blocks the held-key speed-up below, so
				// those steps always advance one Update_tm call per frame.
				if(udat_.tm_[ 0 ] == 9 ||
						udat_.tm_[ 0 ] == 19	)
				{
					bTrophy	= true;
				}
				
				//連続の場合
				int repeat	= 1;
				// Holding key 1048576 (or key 64 in debug builds) runs up to four Update_tm calls
				// in one frame.
				if ( canvas_.CheckKeyState( 1048576 ) || ( Config.DEBUG_CMD && canvas_.CheckKeyState( 64 ) ) )
				{
					if ( !bTrophy )
					{
						repeat	= 4;
					}
				}

				// The loop stops at the first true result, so a scene change is never skipped over
				// and the settlement block runs once.
				for ( int i = 0 ; i < repeat ; ++i )
				{
					b1	= udat_.Update_tm();
					//連続の場合は一回シーン変わったらウェイトかける
					if ( b1 )
					{
						break;
					}
				}
				
				if ( b1 )
				{
					//トーナメント終わったときに行われる演出
					AppData app	= apdat_;
					TMData tData = app.tmData_[udat_.tm_[ 2 ]];
					bool b2					= tData.IsOneMatch();
                    // Index 2 of the first entry in playerList_[0] is the guestData_ index of the
                    // participating character, used for its win and loss counts.
                    int[] player			= (int[])udat_.playerList_[0].ElementAt(0);
					GuestData charaData		= app.guestData_[player[2]];
					TournamentManager mgr1	= TournamentManager.GetInstance();
					
					// The manager is put back into state 0 before the main BGM restarts.
					if ( mgr1.state_ != 0 )
					{
						mgr1.ChangeState( 0 );
					}
					
					app.PlayBgmMain();

					TournamentManager mgr	= TournamentManager.GetInstance();
					bool	b	= mgr.IsWin1P();
					// result is 0 for tm_[0] 12 with no 1P win, 1 for 22 with no 1P win, and 2 for
					// tm_[0] 25 or a one-match tournament. Any other case keeps 0, so a 1P win
					// with tm_[0] 12 that is not a one-match tournament still scores 0.
					int result = 0;
					if ( udat_.tm_[ 0 ] == 12 && !b )
					{
						result = 0;
					}
					else
						if ( udat_.tm_[ 0 ] == 22 && !b )
					{
						result = 1;
					}
					else if ( udat_.tm_[ 0 ] == 25 || b2 )
					{
						result = 2;
					}
					
					// These event branches test the same conditions, in the same order, as the
					// result branches above. Event 22 plays the first time and event 23 plays
					// after that.
					if ( udat_.tm_[ 0 ] == 12 && !b )
					{
						if ( !app.CheckAlreadyEvent( 22 ) )
						{
							app.ExecEvent( 22 );
						}
						else
						{
							app.ExecEvent( 23 );
						}
					}
					else if ( udat_.tm_[ 0 ] == 22 && !b )
					{
						app.ExecEvent( 24 );
					}
					else if ( udat_.tm_[ 0 ] == 25 || b2 )
					{
						// On victory the trophy changes to 4, and the same popularity value is
						// used both as the event 25 text and as the bonus added to the user.
						tData.ChangeTrophy( 4 );
						app.ExecEvent( 25, string.Empty +
								tData.GetTournamentVictoryAddPopular() );
						udat_.AddPopularActBonus( tData.GetTournamentVictoryAddPopular() );
						
						// tm_[1] is only incremented further down, so this sees the win count
						// before this victory. A zero gives the money prize and the appear/prize
						// scripts; later wins give a type 8 reward worth
						// GetTournamentVictoryHeart.
						if ( tData.tm_[1] == 0 ) //賞金
						{
							// SubForm 99 shows the reward. getObjType_ 0 with the victory money is
							// used here, and type 8 in the other branch.
							SubForm	sub		= new SubForm( 99 );
							sub.getObjType_		= 0;
							sub.getObjValue_	= tData.GetTournamentVictoryMoney();
							Push( sub );
							
							// prizeGuest_ -1 means no guest, so no appear script runs.
							if ( tData.prizeGuest_ != -1 )
							{
								data.GuestData cData1 = app.guestData_[tData.prizeGuest_];

								app.ExecuteScript( cData1.execsScript_appear, true, app.save_.strs[0], null, 0, 0, -1 );
							}

							app.ExecuteScript( tData.execsScript_prize_, true, app.save_.strs[0], null, 0, 0, -1 );
						}
						else
						{
							SubForm	sub		= new SubForm( 99 );
							sub.getObjType_		= 8;
							sub.getObjValue_	= tData.GetTournamentVictoryHeart();
							Push( sub );
						}
						
						// Only characters with charaType_ 1 gain clerk popularity from a victory.
						if ( charaData.charaType_ == 1 )
						{
							charaData.AddClerkPopular( 1 );
						}
					}
					
					// The point entry is added first, then the tournament's play count and the
					// user's total history count are raised.
					udat_.AddTmDataPoint( result );
					tData.tm_[0]++;
					udat_.tmTotalData_[0]++; //トーナメントＨｉｓｔｏｒｙ
					// tmTotalData_[0] was just incremented, so 1 means this is the user's first
					// tournament ever. Event 201 follows a win and event 202 any other result.
					if ( udat_.tmTotalData_[0] == 1 ) //トーナメント１回目の参加かどうか
					{
						if ( result == 2 )
						{
							app.ExecEvent( 201 );
						}
						else
						{
							app.ExecEvent( 202 );
						}
					}
					
					if ( result == 2 )
					{
						tData.tm_[1]++; //累計勝利数
						tData.tm_[2]++; // 連勝数
						udat_.tmTotalData_[1]++; //トーナメントＨｉｓｔｏｒｙ
						charaData.tmResult_[0]++;
						
						// dispRank_ 0 to 6 maps to slots 6 to 12 of tmTotalData_. For example,
						// dispRank_ 2 raises slot 8, and values outside that range record nothing.
						int dispRank	= 6 + tData.dispRank_;
						
						if ( dispRank >= 6 && dispRank <= 12 )
						{
							udat_.tmTotalData_[dispRank]++;	//トーナメント歴代優勝選手の成績
						}
					}
					else //負け
					{
						charaData.tmResult_[1]++;
					}
					
					// Slot 2 is keyed on the 1P win flag b rather than on result. It resets to 0
					// when b is true; otherwise it counts up and the tournament's tm_[2] streak
					// resets to 0.
					int	tmSeq	= 2;
					if ( b )
					{
						udat_.tmTotalData_[tmSeq] = 0;
					}
					else
					{
						udat_.tmTotalData_[tmSeq]++;
						tData.tm_[2] = 0;
					}
					
					// tm_[3] is set to 1 and tm_[4] cleared on every settlement, whatever the
					// result.
					tData.tm_[3] = 1; //トーナメント終了
					tData.tm_[4] = 0;
					
					// Types 0, 2 and 3 move to state 2 only on result 2; type 1 never changes
					// state here.
					if ( tData.type_ == 0 )
					{
						if ( result == 2 )
						{
							tData.ChangeState( 2 );
						}
					}
					else
					if ( tData.type_ == 1 )
					{
					}
					else
					if ( tData.type_ == 2 ||
							tData.type_ == 3 )
					{
						if ( result == 2 )
						{
							tData.ChangeState( 2 );
						}
					}
					
					// addAdjust is the user's level (slot 5) minus the tournament's level. A
					// bigger gap gives a bigger change: winning from 50 at level 180 gives -130
					// and adds 25, while losing from 200 at level 80 gives 120 and subtracts 15.
					int nowTmLv	= udat_.tmTotalData_[5];
					int tmLv	= tData.GetTMLv( 0, false );
					
					int		addAdjust	= nowTmLv - tmLv;//補正値
					int		retAdjust	= 0;//返却する補正値
					
					if ( result == 2 )
					{
						if ( addAdjust <= -100 )
						{
							retAdjust	= 25;
						}
						else if ( addAdjust <= -30 )
						{
							retAdjust	= 15;
						}
						else
						{
							retAdjust	= 5;
						}
					}
					else
					{
						if ( addAdjust >= 100 )
						{
							retAdjust	= -15;
						}
						else if ( addAdjust >= 30 )
						{
							retAdjust	= -7;
						}
						else
						{
							retAdjust	= -3;
						}
					}
					
					udat_.tmTotalData_[5]	+= retAdjust;
					
					if ( result == 2 )
					{
						// Slot 4 only ever rises to the highest rankUp_ of a tournament that was
						// won.
						if ( tData.rankUp_ > udat_.tmTotalData_[4] ) //TMランクアップの更新
						{
							udat_.tmTotalData_[4]	= tData.rankUp_;
						}
					}
					
					// The main-form switch is pushed before this form pops itself, so the new form
					// sits where this one was.
					Push( new SubForm( TYPE_CHANGE_MAINFORM ) );
					return Pop();	//トーナメント終了
				}
				else
				{
					// While the tournament continues, soft label 3 leaves, 37 opens type 18, and
					// 17 opens type 10 with value1_ 1.
					if ( apdat_.IsPushSoftLabel( 3 ) ) //メニューにもどる
					{
						return Pop();
					}

					if ( apdat_.IsPushSoftLabel( 37 ) )
					{
						Push( new	SubForm( 18	) );
					}

					if ( apdat_.IsPushSoftLabel( 17 ) )
					{
						SubForm	sub		= new SubForm( 10 );
						sub.value1_			= 1;
						Push( sub );
					}
				}
			}
			else if ( type_ == 39	)	//トーナメント終了演出
			{
				//連続の場合
				int repeat	= 1;
				// value2_ counts frames the key has been held. Holding it runs 3 steps per frame,
				// and before page 6, once held for 5 or more frames, runs value2_ steps, so the
				// 8th held frame runs 8. Releasing the key resets the count.
				if ( canvas_.CheckKeyState( 1048576 ) )
				{
					repeat	= 3;
					value2_++;
					if ( page_ < 6  )
					{		
						if ( value2_ >= 5 )
						{
							repeat	= value2_;
						}
					}
				}
				else
				{
					value2_ = 0;
				}
				
				for ( int k = 0 ; k < repeat ; ++k )
				{
					if ( k != 0 )
					{
						frame_++;	//一回目はFrame＋＋、連続時はのここで
					}
					
					//トーナメント演出の内容
					int aniTime	= ANIME_TM_BATTLE_RESULT_DATA[page_];
					bool bNext  = false;

					if ( aniTime == -1 )//一時停止
					{
					}
					else if ( frame_ >= aniTime )//進む
					{
						bNext	= true;
					}

					// Pages 1 to 3 each move a chunk from ClampMax(20, remaining) out of
					// workI_[0], [1] or [2] into the running total workI_[7], and the page ends
					// when its source drops to 0 or below.
					if ( page_ == 1 )
					{
						int	addValue		= AppData.ClampMax( 20, workI_[0] );
						workI_[0]		-= addValue;
						workI_[7]		+= addValue;
						if ( workI_[0] <= 0 )
						{
							bNext	= true;
						}
					}
					else
					if ( page_ == 2 )
					{
						int	addValue		= AppData.ClampMax( 20, workI_[1] );
						workI_[1]		-= addValue;
						workI_[7]		+= addValue;
						if ( workI_[1] <= 0 )
						{
							bNext	= true;
						}
					}
					else
					if ( page_ == 3 )
					{
						int	addValue		= AppData.ClampMax( 20, workI_[2] );
						workI_[2]		-= addValue;
						workI_[7]		+= addValue;
						if ( workI_[2] <= 0 )
						{
							bNext	= true;
						}
					}
					else
					if ( page_ == 5 )//効果音
					{
						// Sound 24 plays only on frame 1 of page 5, so it does not repeat while
						// the page lasts.
						if ( frame_ == 1 )
						{
							apdat_.PlaySe( 24 );
						}
					}
					else if ( page_ == 7 )
					{
						// On page 7, every third frame moves one unit from workI_[11] to
						// workI_[10] until workI_[11] runs out.
						if( frame_ % 3 == 0 )
						{
							workI_[11]--;
							workI_[10]++;
							if ( workI_[11] <= 0 )
							{
								bNext	= true;
							}
						}
					}

					if ( bNext )
					{
						// A page advance resets frame_ to 0. Reaching page 9 spawns effect 36 at
						// (150, 186) and plays sound 24's neighbour, sound 21.
						if ( page_ < ANIME_TM_BATTLE_RESULT_DATA.Length -1 )
						{
							page_++;
							frame_		= 0;
							
							if ( page_ == 9 )
							{
								AddEffectAnime( 36, 150, 186, 0, 0 );
								apdat_.PlaySe( 21 );
							}
						}
						else
						{
							// On the last page nothing advances; a key press there applies the
							// rewards and closes the form.
							if ( canvas_.CheckKeyPulse( 1048576 ) || ( Config.DEBUG_CMD && canvas_.CheckKeyState( 64 ) ) )
							{
								udat_.tm_[9]	= 0; //終了へ
								TournamentManager.GetInstance().comboNumMax_ = 0; //最大コンボ数初期化
								
								//参加してキャラデータ
								GuestData charaData	= null;

								// Here playerList_ is checked for null before the character
								// lookup, and battle experience workI_[8] is granted only if a
								// character is found.
								if ( udat_.playerList_ != null )
								{
									int[] player	= (int[])udat_.playerList_[0].ElementAt( 0 );
									charaData			= apdat_.guestData_[player[2]];
								}

								if ( charaData != null )
								{
									charaData.AddBattleExp( workI_[8] );
								}
								
								// An item reward replaces the hearts workI_[9]; the two are never
								// both granted.
								if ( itemData_ != null )
								{
									itemData_.AddItem();
									apdat_.AddPopupMessage( 1, itemData_.name_ );
								}
								else
								{
									udat_.AddHeart( workI_[9] );
								}
								
								TMBonusData.ChTMBonus();

								return Pop();
							}
						}
					}
				}
			}
			else if ( type_ == 40 )
			{
				// Applies value2_ as popularity bonus and value3_ to activity meter 0, plus the
				// optional item, then pops. The Pop result is not returned, so this branch returns
				// true.
				if ( canvas_.CheckKeyPulse( 1048576 ) || ( Config.DEBUG_CMD && canvas_.CheckKeyState( 64 ) ) )
				{
					udat_.AddPopularActBonus( value2_ );
					udat_.AddActivityMeter( 0, value3_ );

					if ( itemData_ != null )
					{
						itemData_.AddItem();
						apdat_.AddPopupMessage( 1, itemData_.name_ );
					}
					Pop();
				}
			}
			else if ( type_ == 41 )
			{
				//選択項目数
				int col = 5;
				
				// limit is the number of scroll positions for a list shown 5 rows at a time. Seven
				// entries give 3, so scrollValue_ wraps over 0 to 2. The limit > 0 guard keeps the
				// modulo from running with zero.
				int limit = AppData.ClampMin( ary1.Size() - col + 1, 0 );
				
				if ( limit > 0 )
				{
					if ( canvas_.CheckKeyRepeat( 131072 ) )
					{
						scrollValue_ = ( scrollValue_ - 1 + limit ) % limit;
					}
					
					if ( canvas_.CheckKeyRepeat( 524288 ) )
					{
						scrollValue_ = ( scrollValue_ + 1 ) % limit;
					}
				}
				
				if ( canvas_.CheckKeyPulse( 1048576 ) )
				{
					Pop();
				}
				else
				if ( apdat_.IsPushSoftLabel( 3 ) )
				{
					Pop();
				}
			}
			else if ( type_ == 42 )
			{
				// Sound 21 plays once, when frame_ lands exactly on the first mark of
				// ANIME_TMBONUS.
				if ( frame_ == ANIME_TMBONUS[0] )
				{
					apdat_.PlaySe( 21 );
				}
				
				// Each repeated key press jumps ahead: first to just before the first mark, then
				// to the last mark, and only after that grants the prize.
				if ( canvas_.CheckKeyRepeat( 1048576 ) )
				{
					if ( frame_ < ANIME_TMBONUS[0] - 1 )
					{
						frame_ = ANIME_TMBONUS[0] - 1;
					}
					else if ( frame_ < ANIME_TMBONUS[ANIME_TMBONUS.Length - 1] )
					{
						frame_ = ANIME_TMBONUS[ANIME_TMBONUS.Length - 1];
					}
					else
					{
						//賞品報酬
						if ( tmBonusData_.prize_type_ == 0 )
						{
							udat_.AddHeart( tmBonusData_.prize_num_ );
							apdat_.AddPopupMessage( 9, tmBonusData_.prize_num_ + string.Empty );
						}
						else if ( tmBonusData_.prize_type_ == 1 )
						{
							ItemData	iData	= apdat_.itemData_[tmBonusData_.prize_dataId_];
							iData.AddItem( tmBonusData_.prize_num_ );
							// A quantity above 1 uses popup 21; a single item uses popup 20.
							int popupType = tmBonusData_.prize_num_ > 1 ? 21 : 20;
							apdat_.AddPopupMessage( popupType, iData.name_ + "\t" + tmBonusData_.prize_num_ );
						}

						// The bonus is set to state 2 before ChTMBonus runs, and then the form
						// pops.
						tmBonusData_.ChangeState( 2 ); //TMボーナス終了
						TMBonusData.ChTMBonus();
						return Pop();
					}
				}
			}
			else if ( type_ == 43 )
			{
				// value1_ and value2_ count down to 0 each frame, and are set to 3 when the
				// activity choice below moves left or right.
				if ( value1_ > 0 )
				{
					value1_--;
				}

				if ( value2_ > 0 )
				{
					value2_--;
				}

				// select_ wraps across 4 entries, and any change of selection restarts frame_ at
				// the first frame of HUMAN_ANIME[3].
				int col	= 4;
				if ( canvas_.CheckKeyRepeat( 131072 ) )
				{
					select_ = ( select_ - 1 + col ) % col;
				}

				if ( canvas_.CheckKeyRepeat( 524288 ) )
				{
					select_ = ( select_ + 1 ) % col;
				}

				if ( oldSelect_ != select_ )
				{
					frame_	= game.Human.HUMAN_ANIME[3][0];
				}

				// This block runs only while select_ is -1. It cycles activityCapData_[0] through
				// 0 to 2 in either direction.
				if ( select_ == -1 )
				{
					int	actNum	= 3;
					
					if ( canvas_.CheckKeyRepeat( 65536 ) )
					{
						udat_.activityCapData_[0]	= ( udat_.activityCapData_[0] - 1 + actNum ) % actNum;
						value1_		= 3;
					}
					
					if ( canvas_.CheckKeyRepeat( 262144 ) || canvas_.CheckKeyRepeat( 1048576 ) )
					{
						udat_.activityCapData_[0]	= ( udat_.activityCapData_[0] + 1 + actNum ) % actNum;
						value2_		= 3;
					}
				}

				int row	= 5;

				//メニュー描画のスクロール制御
				if ( scrollValue_ > select_ ) { scrollValue_	= select_; }
				// Keeps select_ inside the 5-row window: with select_ 6 and scrollValue_ 0, the
				// window moves to start at 2.
				if ( scrollValue_ + row <= select_ ) { scrollValue_   = select_ - row + 1; }

				oldSelect_	= select_;

				if ( canvas_.CheckKeyPulse( 1048576 ) )
				{
					SubForm sub = null;

					// Entry 0 opens type 44, entry 1 opens type 45, entry 2 starts the activity
					// after the checks below, and entry 3 sets result_ 1. Entries 2 and 3 both pop
					// this form, and result_ tells them apart.
					if ( select_ == 0 )
					{
						sub			= new SubForm( 44 );
					}
					else if ( select_ == 1 )
					{
						sub			= new SubForm( 45 );
					}
					else
					{
						if ( select_ == 2 || select_ == 3 )
						{
							if ( select_ == 2 )
							{
								//活動一覧が空だとエラー
								if ( udat_.activityCapList_.Size() == 0 )
								{
									// An empty list or a list with a single guest is refused with
									// event 93 or event 120. Returning false leaves the form open
									// and takes no money.
									apdat_.ExecEvent( 93 );
									return false;
								}
								
								if ( udat_.activityCapList_.Size() == 1 )
								{
									apdat_.ExecEvent( 120 );
									return false;
								}
								
								//代金を払えるかどうか
								ActivityData actData	= activityData_;
								int actValue					= udat_.activityCapData_[0];
								GameData gData				= udat_.GetVacanceGameData();
								BaseGameData baseGameData		= gData.GetBaseGameData();
								Vector guestVec					= udat_.activityCapList_;
							
								int changeMoney	= 0;//支払い金額
								
								//参加料金を求める
								{	//活動料金
									// The total is the activity cost, plus the vacant game's join
									// cost, plus the join cost of each guest in activityCapList_.
									changeMoney	+= actData.GetCost();
									
									//ゲーム参加費
									changeMoney	+= gData.GetActivityJoinCost();
									
									//参加者の参加費
									for ( int i = 0 ; i < guestVec.Size() ; i++ )
									{
										GuestData cData = (GuestData)guestVec.ElementAt( i );
										
										changeMoney	+= cData.GetActivityJoinCost();
									}
								}
								
								//代金が払えるかどうか判定
								if ( !apdat_.ChPayMoney( changeMoney ) )
								{
									// The charge is checked with ChPayMoney before SubMoney takes
									// it, so a failed check leaves money unchanged and shows event
									// 7.
									apdat_.ExecEvent( 7 );
									return false;
								}
								
								//代金を支払う
								apdat_.SubMoney( changeMoney, 4 );
								
								// Type 47 is pushed before this form pops, so the activity
								// animation replaces this menu.
								SubForm sub1	= new SubForm( 47 );
								sub1.activityData_	= activityData_;
								Push( sub1 ); //活動演出
								result_	= 0;//活動
							}
							else
							{
								result_	= 1;
							}
							
							//活動インスタンスを抜ける
							{
								Pop();
							}
						}
					}

					if ( sub != null )
					{
						Push( sub );
					}
				}
				else if ( apdat_.IsPushSoftLabel( 3 ) )
				{
					Pop();
				}
				else
					if ( apdat_.IsPushSoftLabel( 56 ) )
				{
					// Soft label 56 reshuffles the guest list of the activity.
					Proc_activityCapListSuffle();
				}
			}
			else if ( type_ == 44 )
			{
				Update_gameSelectCommon( type_ );
			}
			else if ( type_ == 45 || type_ == 46 )
			{
				Update_guestSelectCommon( type_ );
			}
			else if ( type_ == 47 )
			{
				Update_eventCommon( type_ );
			}
			else if ( type_ == 48 )
			{
				// select_ wraps over 4 commands and page_ toggles between 2 pages, but the confirm
				// key acts only on page 0.
				int col	= 4;

				if ( canvas_.CheckKeyRepeat( 131072 ) )
				{
					select_ = ( select_ - 1 + col ) % col;
				}
				
				if ( canvas_.CheckKeyRepeat( 524288 ) )
				{
					select_ = ( select_ + 1 ) % col;
				}
				
				int row			= 2;
				
				if ( canvas_.CheckKeyRepeat( 65536 ) )
				{
					page_ = ( page_ - 1 + row ) % row;
				}
				
				if ( canvas_.CheckKeyRepeat( 262144 ) )
				{
					page_ = ( page_ + 1 ) % row;
				}

				if ( canvas_.CheckKeyPulse( 1048576 ) || ( Config.DEBUG_CMD && canvas_.CheckKeyState( 64 ) ) )
				{
					if ( page_ == 0 )
					{
						if ( select_ == 1 )	//開発者計画
						{
							return Push( new SubForm( TYPE_DEVEL_NV_SELE_DEVELOPER ) );
						}
						else if ( select_ == 0 )	//ゲームの種類
						{
							return Push( new SubForm( 50 ) );
						}
						else if ( select_ == 2 ) //コンセプト
						{
							// Concept selection is refused with event 18 once the game's item
							// count reaches its capacity. Otherwise the chosen entry goes along in
							// value1_.
							GameData	gameData	= udat_.GetGameDevelGameData();
							int amount		= gameData.GetDevelItemNum();
							int limit		= gameData.GetDevelCapacity();
							
							if ( amount >= limit )
							{
								apdat_.ExecEvent( 18 );
								return false;
							}
							
							SubForm sub	= new SubForm( TYPE_DEVEL_NV_SELE_ITEM );

							sub.value1_	= select_;
							return Push( sub );
						}
						else	
						{
							//どのゲームの開発を進めるのか
							GameData gameData	= udat_.GetGameDevelGameData();
							BaseGameData baseData	= gameData.GetBaseGameData();
							
							//進めるための料金を取得
							int cost		= udat_.GetDevelItemCost();
							
							//現在の持ち金
							int money		= baseData.GetDataParam( 0 );

							// Money here is parameter 0 of the base game data, not the shop's
							// money. Event 100 refuses when the cost is larger.
							if ( cost > money )
							{
								apdat_.ExecEvent( 100 );
								return false;
							}
							
							{
								// At least two entries must remain in develBtmItemList_, or event
								// 96 refuses the step.
								if ( udat_.develBtmItemList_.Size() <= 1 )
								{
									apdat_.ExecEvent( 96 );
									return false;
								}
							}
							
                            // The development count is raised before the animation form is pushed,
                            // and this menu pops itself after the push.
                            baseData.develNum_++;

							//開発が進む演出に移行
							SubForm sub		= new SubForm( TYPE_DEVEL_NV_ANIME_ITEM );
							sub.gameData_	= gameData;
							Push( sub );
							Pop();
						}
					}
				}
				else
				{
					if ( apdat_.IsPushSoftLabel( 3 ) )
					{
						return Pop();
					}
					else
						if ( apdat_.IsPushSoftLabel( 19 ) )
					{
					}
				}
			}
			else if ( type_ == TYPE_DEVEL_NV_SELE_DEVELOPER ) //開発者選択
			{
				Update_guestSelectCommon( type_ );
			}
			else if ( type_ == 50 ) //ゲームジャンル選択
			{
				Update_gameSelectCommon( type_ );
			}
			else if ( type_ == TYPE_DEVEL_NV_SELE_ITEM ) //コンセプト選択
			{
				Update_itemSelectCommon( type_ );
			}
			else if ( type_ == TYPE_DEVEL_NV_ANIME ) //開発ゲージを増加させる
			{
				if ( page_ == 0 )
				{
					// While animeData_[0] is 1 or more, the sparkles and gauge effects below run
					// on top of Update_anime.
					Update_anime( type_ );
					
					if ( animeData_[0] >= 1 ) //演出中
					{
						if ( frame_ % 4 == 1 )
						{
							int	height	= 29;
							int width	= 15;
							int posX	= 120 - height / 2;
							int posY	= 126;
							
							// Every fourth frame (frame_ % 4 == 1) spawns effect 29 at x 106
							// offset by GameUtil.Random(29) and y 126 offset by Random(15); the 29
							// range is applied to x.
							int dispX	= posX + game.GameUtil.Random( height );
							int dispY	= posY + game.GameUtil.Random( width );
							
							AddEffectAnime( 29, dispX, dispY, 0, 0 );
						}
						
						//ゲージ増加演出
						for ( int j = 0 ; j < ary2.Size() ; ++j )
						{
							// Each ary2 entry holds a start frame, a target, a value and a type.
							// An effect fires only on the frame that equals its start frame.
							// Target 0 passes 8 and the value; any other target passes 28 and 1
							// minus the value.
							int[] temp	= (int[])ary2.ElementAt( j );
							int frame	= frame_ - temp[0];
							
							if ( frame == 0 )
							{
								int displayX	= 120;
								int displayY	= 120;
								int target		= temp[1];
								int addValue	= temp[2];
								int addType		= temp[3];
								
								if ( target == 0 )
								{
									AddEffectVStop( 25, displayX, displayY, 0, 8, addValue, addType );
								}
								else
								{
									AddEffectVStop( 25, displayX, displayY, 0, 28, 1 - addValue, addType );
								}
								
								apdat_.PlaySe( 24 ); //メーター増加時
							}
						}
					}
				}
				else if ( page_ == 1 )
				{
				}

				if ( canvas_.CheckKeyPulse( 1048576 ) || ( Config.DEBUG_CMD && canvas_.CheckKeyState( 64 ) ) )
				{
					if ( page_ == 0 )
					{
						// Page 0 ends only when animeData_[0] reaches 999. Page 1 then needs one
						// press to skip to frame 40 and a second to open the results form and pop.
						if ( animeData_[0] == 999 )
						{
							frame_	= 0;
							page_   = 1;
						}
					}
					else if ( page_ == 1 )
					{
						if ( frame_ < 40 )
						{
							frame_	= 40;
						}
						else if ( frame_ >= 40 )
						{
							GameData	gameData		= udat_.GetGameDevelGameData();

							//ゲーム開発成果演出へ
							SubForm sub	= new	SubForm(	TYPE_DEVEL_NV_PARAMUP );
							sub.gameData_				= gameData;
							Push( sub );

							return Pop();
						}
					}
				}
			}
			else if ( type_ == TYPE_DEVEL_NV_ANIME_ITEM )
			{
				int repeat	= 1;
				// Holding the key runs Update_devel twice per frame, which doubles the animation
				// speed.
				if ( canvas_.CheckKeyState( 1048576 ) )
				{
					repeat	= 2;
				}

				for ( int i = 0 ; i < repeat ; ++i )
				{
					Update_devel();
				}

				if ( canvas_.CheckKeyPulse( 1048576 ) || ( Config.DEBUG_CMD && canvas_.CheckKeyState( 64 ) ) )
				{
					// The form closes only when devel_[0] is 4 and devel_[1] has reached the last
					// ANIME_DEVEL mark. Earlier presses do nothing.
					bool bEnd	= devel_[0] == 4 && devel_[1] >= ANIME_DEVEL[ANIME_DEVEL.Length - 1];

					if ( bEnd )
					{
						Push( new SubForm( 57 ) );
						apdat_.PlayBgmMain();
						return Pop();
					}
				}
			}
			else if ( type_ == TYPE_DEVEL_NV_DEVELSTART )
			{
				// Spawns the same sparkle pattern as the gauge animation. A press shows popup 16
				// and pops, without returning the Pop result.
				if ( frame_ % 4 == 1 )
				{
					int	height	= 29;
					int width	= 15;
					int posX	= 120 - height / 2;
					int posY	= 126;

					int dispX	= posX + game.GameUtil.Random( height );
					int dispY	= posY + game.GameUtil.Random( width );

					AddEffectAnime( 29, dispX, dispY, 0, 0 );
				}

				if ( canvas_.CheckKeyPulse( 1048576 ) || ( Config.DEBUG_CMD && canvas_.CheckKeyState( 64 ) ) )
				{
					apdat_.AddPopupMessage( 16, null );
					Pop();
				}
			}
			else if ( type_ == TYPE_DEVEL_NV_PARAMUP || type_ == 57 || type_ == TYPE_DEVEL_NV_NEWGAME ) //ゲーム開発成果演出
			{
				// The new-game type always counts as finished. The others finish once the
				// parameter phase below sets the workI_ flag.
				bool bFinish	= workI_[WORKI_DEVEL_PARAMUP_FINISHANIME] == 1;

				if ( type_ == TYPE_DEVEL_NV_NEWGAME )
				{
					bFinish	= true;
				}

				if ( !bFinish && ( page_ == 0 || page_ == 1 ) )
				{
					if ( frame_ == 1 )
					{
						apdat_.PlaySe( 21 );
					}
				}
				else if ( bFinish )
				{
					// Once finished, left and right toggle between the 2 result pages.
					int pageNum	= 2;

					if ( canvas_.CheckKeyRepeat( 65536 ) )
					{
						page_ = ( page_ - 1 + pageNum ) % pageNum;
					}

					if ( canvas_.CheckKeyRepeat( 262144 ) )
					{
						page_ = ( page_ + 1 ) % pageNum;
					}
				}

				if ( type_ == TYPE_DEVEL_NV_NEWGAME )
				{
					int col	= 2;

					if ( canvas_.CheckKeyRepeat( 131072 ) )
					{
						select_ = ( select_ - 1 + col ) % col;
					}

					if ( canvas_.CheckKeyRepeat( 524288 ) )
					{
						select_ = ( select_ + 1 ) % col;
					}
				}
				
				if ( canvas_.CheckKeyPulse( 1048576 ) )
				{
					if ( !bFinish )
					{
						if ( page_ == 0 )
						{
							// Each press jumps to the next ANIME_DEVEL_RESULT mark (index 1, then
							// 3, then the last). A press after the last mark turns the page.
							if ( frame_ < ( ANIME_DEVEL_RESULT[1] ) )
							{
								frame_ = ANIME_DEVEL_RESULT[1];
							}
							else if ( frame_ < ( ANIME_DEVEL_RESULT[3] ) )
							{
								frame_ = ANIME_DEVEL_RESULT[3];
							}
							else if ( frame_ < ( ANIME_DEVEL_RESULT[ANIME_DEVEL_RESULT.Length - 1] ) )
							{
								frame_ = ANIME_DEVEL_RESULT[ANIME_DEVEL_RESULT.Length - 1];
							}
							else
							{
								page_   = 1;
								frame_	= 0;
							}
						}
						else if ( page_ == 1 )
						{
							if ( frame_ < ( ANIME_DEVEL_RESULT[1] ) )
							{
								frame_ = ANIME_DEVEL_RESULT[1];
							}
							else if ( frame_ < ( ANIME_DEVEL_RESULT[3] ) )
							{
								frame_ = ANIME_DEVEL_RESULT[3];
							}
							else if ( frame_ < ( ANIME_DEVEL_RESULT[ANIME_DEVEL_RESULT.Length - 1] ) )
							{
								frame_ = ANIME_DEVEL_RESULT[ANIME_DEVEL_RESULT.Length - 1];
							}
							else
							{
								page_	= 2;
								frame_	= 0;

								{ //開発中ゲームのパラメータ加算フェーズ(ポップアップはでない)

									//開発中ゲームの取得
									GameData gameData	= GameData.Get_develGameData();
									
									//加算値を直接かけていきます
									for ( int i = 0 ; i < udat_.ary_develAdd_.Length ; ++i )
									{
										int add			= udat_.ary_develAdd_[i];
										
										//加算対象
										int addTarget	= 0;
										
										// Entries 0 to 3 go to parameters 3, 0, 1 and 2 in that
										// order. Entries 4 to 9 go to generation popularity 0 to
										// 5, and from entry 10 on they go to gender popularity, so
										// entry 11 adds to gender 1.
										if ( i < 4 )//パラメータへの加算分
										{
											if ( i == 0 )
											{
												addTarget	= 3;
											}
											else if ( i == 1 )
											{
												addTarget	= 0;
											}
											else if ( i == 2 )
											{
												addTarget	= 1;
											}
											else if ( i == 3 )
											{
												addTarget	= 2;
											}
											
											gameData.AddParam( addTarget, add );
										}
										else if ( i < 10 )//世代人気への加算分
										{
											addTarget	= i - 4;
											gameData.AddGenerationPopuar( addTarget, add );
										}
										else//性別人気への加算分
										{
											addTarget	= i - 10;
											gameData.AddGenderPopuar( addTarget, add );
										}
									}

									// The develop state changes to 2, the page and frame are
									// reset, and the finish flag is set, so later presses take the
									// finished branch and the parameters are added only once.
									udat_.ChangeDevelParamState( 2 );
									page_		= 0;
									frame_		= 0;
									workI_[WORKI_DEVEL_PARAMUP_FINISHANIME]	= 1;
								}
							}
						}
					}
					else if ( type_ == TYPE_DEVEL_NV_NEWGAME )
					{
						if ( select_ == 0 )
						{
							apdat_.ExecEvent( 142 );
							return Pop();
						}

						if ( select_ == 1 )
						{
							GameData gameData	= gameData_;
							// The name panel starts from the current name with a limit of 14, and
							// SetGameDataName1_onFinishMethod receives the entered text.
							panel.MainPanel namePanel	= new panel.MainPanel( "ゲームの名前(全角７文字)", gameData.name_, 14 );
							namePanel.Show( canvas_, new kfw.panel.MainPanel.OnFinishMethod( SetGameDataName1_onFinishMethod ) );
						}
					}
					else
					{
						// A build state change runs only when develParam_[3] is 2; either way the
						// form pops.
						if ( udat_.develParam_[3] == 2 )
						{
							GameData gameData	= GameData.Get_develGameData();
							Proc_changeBuildState( gameData, gameData.uid_ );
						}

						return Pop();
					}
				}
				else if ( apdat_.IsPushSoftLabel( 3 ) && type_ == TYPE_DEVEL_NV_NEWGAME )
				{
					apdat_.ExecEvent( 142 );
					return Pop();
				}

				return true;
			}
			else if ( type_ == TYPE_DEVEL_NV_LOCATIONTEST ) //ロケテスト
			{
				Update_locationTest();
			}
			else if ( type_ == TYPE_APLAN_TOP_NEWVER )
			{
				Update_activitySelectCommon( type_ );
			}
			else if ( type_ == TYPE_APLAN_TOP_NEWVER_P2 )
			{
				Update_eventCommon( type_ );
			}
			else if ( type_ == TYPE_APLAN_TOP_FINISH )
			{
				if ( frame_ == 1 )
				{
					apdat_.PlayJingle( 7 );
				}
				// The first press skips the animation to frame 40, and the next one applies the
				// activity effect and closes.
				if ( canvas_.CheckKeyPulse( 1048576 ) || ( Config.DEBUG_CMD && canvas_.CheckKeyState( 64 ) ) )
				{
					if ( frame_ < ( 40 ) )
					{
						frame_ = 40;
					}
					else if ( frame_ >= ( 40 ) )
					{
						//効果内容
						ActivityData actData	= activityData_;
						//人気
						if ( actData.effect_[0] == 1 )
						{
							udat_.AddPopularActBonus( actData.effect_[1] );
							apdat_.AddPopupMessage( 18, LT( "お店の人気" ) + "\t" + actData.effect_[1] );
						}
						//満足
						else if ( actData.effect_[0] == 2 )
						{
							udat_.AddHeart( actData.effect_[1] );
							apdat_.AddPopupMessage( 18, LT( "満足ﾎﾟｲﾝﾄ" ) + "\t" + actData.effect_[1] );
						}
						//活動
						else if ( actData.effect_[0] == 9 )
						{
							udat_.AddActivityMeter( 0, actData.effect_[1] );
							apdat_.AddPopupMessage( 18, LT( "活動ﾎﾟｲﾝﾄ" ) + "\t" + actData.effect_[1] );
						}
						
						Pop();
					}
				}
			}
			else if ( type_ == TYPE_VACATION_TOP )
			{
				if( dialog_ != null )//選択肢を表示させている場合
				{
					// A dialog result of 0 closes the form. Any other result clears the dialog,
					// and the vacation selection update continues this frame.
					if ( dialog_.result_ == 0 )//きゃんせる選択時
					{
						return Pop();
					}
					
					dialog_	= null;
				}
				
				Update_vacationEventSelectCommon( type_ );
			}
			else if ( type_ == TYPE_ASSO_CHALLENGE_TOP )
			{
				Update_hscTopSelectCommon( type_ );
			}
			else if ( type_ == TYPE_ASSO_CHALLENGE )
			{
				Update_eventCommon( type_ );
			}
			else if ( type_ == TYPE_ASSO_CHALLENGE_P2 )
			{
				Update_3GuestSelectCommon( type_ );
			}
			else if ( type_ == TYPE_ASSO_CHALLENGE_ANIME_NEWVER ) //イベント
			{
				Update_eventCommon( type_ );
			}
			else if ( type_ == TYPE_ASSO_CHALLENGE_BONUS )
			{
				// Sound 21 plays on frame 41, one frame after the skip target 40, so skipping
				// still lets it play.
				if ( frame_ == 41 )
				{
					apdat_.PlaySe( 21 );
				}
				
				if ( canvas_.CheckKeyPulse( 1048576 ) || ( Config.DEBUG_CMD && canvas_.CheckKeyState( 64 ) ) )
				{
					if ( frame_ < ( 40 ) )
					{
						frame_ = 40;
					}
					else if ( frame_ >= ( 40 ) )
					{
						HscData data		= hscData_;
						BaseGameData	baseData	= apdat_.baseGameData_[data.game_];
						// value1_ indexes RANKUP_ADDPRICE, and that amount is added to parameter 3
						// of the challenged base game.
						int cost		= HscData.RANKUP_ADDPRICE[value1_];
						baseData.AddParam( 3, cost );//コスト増加
						
						Pop();
					}
				}
			}
			else if ( type_ == TYPE_AS_RANKUP_TOWN )
			{
				if ( type_ == TYPE_AS_RANKUP_TOWN )
				{
					// select_ wraps by hand over 0 to 4. Entry 0 is the rank-up command, and
					// entries 1 to 4 show terms_[0] to terms_[3] of the current rank.
					if ( canvas_.CheckKeyRepeat( 131072 ) )
					{
						if ( select_ == 0 )
						{
							select_ = 4;
						}
						else
						{
							select_--;
						}
					}
					
					if ( canvas_.CheckKeyRepeat( 524288 ) )
					{
						if ( select_ == 4 )
						{
							select_ = 0;
						}
						else
						{
							select_++;
						}
					}
				}
				
				if ( canvas_.CheckKeyPulse( 1048576 ) || ( Config.DEBUG_CMD && canvas_.CheckKeyState( 64 ) ) )
				{
					if ( select_ != 0 )
					{

						RankUpTerm	rData	= apdat_.rankUpTerm_[udat_.nowRank_];
						int term	= rData.terms_[select_ - 1];
						// Terms from 9 upward map to events from 157, so term 10 gives 158. Lower
						// terms are offset from 54.
						int eventNo	= term >= 9 ? 157 + term - 9 : 54 + term;
						
						apdat_.ExecEvent( eventNo );
						
						return false;
					}
					
					//階級UPの判定
					bool check	= true;
					int count	= 0;

					// When rankup_ok is nonzero the term check is skipped and check stays true, so
					// the rank rises regardless. Otherwise every term flag must be set, and count
					// records how many are.
					if ( UserData.rankup_ok == 0 )
					{
						for ( int i = 0 ; i < RankUpTerm.rankUpTerm_ch.Length ; ++i )
						{
							if ( !RankUpTerm.rankUpTerm_ch[i] )
							{
								check	= false;
							}
							else
							{
								count++;
							}
						}
					}

					if ( check && type_ == TYPE_AS_RANKUP_TOWN )
					{
						// Event 44 plays first when value1_ is 1, before the rank rises.
						if ( value1_ == 1 )
						{
							apdat_.ExecEvent( 44 );
						}
						
						//階級UP処理
						RankUpTerm.UpRank();
						
						// This runs after UpRank, so it compares against the new rank. Activities
						// in state 0 with appearRank_ 0 or above, up to the new rank, appear with
						// popup 5.
						for ( int i = 0 ; i < apdat_.activityData_.Length ; i++ )
						{
							ActivityData aData			= apdat_.activityData_[i];
							
							if ( aData.state_ != 0 || aData.appearRank_ < 0 )
							{
								continue;
							}
							
							//解放される活動があれば出現させる
							if ( aData.appearRank_ <= udat_.nowRank_ )
							{
								aData.ChangeState( 1 ); //出現
								apdat_.AddPopupMessage( 5, aData.name_ );
							}
						}
						
						SubForm sub			= new	SubForm( TYPE_AS_RANKUP_TOWN_ANIME );
						Push( sub );
						
						apdat_.ExecEvent( 47 );

                        if (udat_.nowRank_ < 5)
                        {
                            // Ranks below 5 play event 48 plus the rank, so rank 3 plays event 51.
                            // Rank 5 plays event 53 and higher ranks play none.
                            apdat_.ExecEvent(49 + (udat_.nowRank_ - 1), apdat_.save_.strs[0] + "\t" + udat_.nowRank_);
                        }
                        else if (udat_.nowRank_ == 5)
                        {
                            apdat_.ExecEvent(53, apdat_.save_.strs[0] + "\t" + udat_.nowRank_);
                        }

						// Clears event flag 131072, then pops this form so the pushed animation is
						// shown.
						udat_.OffEventFlg( 131072 );
						
						//階級UPフラグの終了
						Pop();
					}
					else if ( type_ == TYPE_AS_RANKUP_TOWN )
					{
						// A failed check plays event 46 when exactly 3 terms are met and event 45
						// otherwise, and the rank is unchanged.
						if ( count == 3 )
						{
							apdat_.ExecEvent( 46 );
						}
						else
						{
							apdat_.ExecEvent( 45 );
						}
					}
				}
				else
				if ( apdat_.IsPushSoftLabel( 3 ) ) //メニューにもどる
				{
					Pop();
				}
			}
			else if ( type_ == TYPE_AS_RANKUP_TOWN_ANIME )//階級UP演出
			{
				// The jingle plays once, on the first frame of page 1's first mark. From then on,
				// and through page 2, value1_ counts up by one each frame.
				if ( page_ == 1 && frame_ == TOWNRANKUP_ANIME_ALL[1][0] )
				{
					apdat_.PlayJingle( 7 );
				}
				
				if ( page_ == 1 && frame_ >= TOWNRANKUP_ANIME_ALL[1][0] || page_ == 2 )
				{
					value1_++;
				}
				else
				{
					value2_	= 0;
				}
				
				if ( page_ == 0 )
				{
					// Pages 0 and 1 advance on their own when frame_ reaches the last mark of
					// their row in TOWNRANKUP_ANIME_ALL.
					if ( frame_ >= TOWNRANKUP_ANIME_ALL[0][TOWNRANKUP_ANIME_ALL[0].Length - 1] )
					{
						page_	= 1;
						frame_	= 0;
					}
				}
				else if ( page_ == 1 )
				{
					if ( frame_ >= TOWNRANKUP_ANIME_ALL[1][TOWNRANKUP_ANIME_ALL[1].Length - 1] )
					{
						page_	= 2;
						frame_	= 0;
					}
				}
				
				if ( canvas_.CheckKeyPulse( 1048576 ) || ( Config.DEBUG_CMD && canvas_.CheckKeyState( 64 ) ) )
				{
					// Only page 2 can be closed, and only once its last mark is reached. Closing
					// restarts the main BGM.
					if ( page_ == 2 )
					{
						if ( frame_ >= TOWNRANKUP_ANIME_ALL[2][TOWNRANKUP_ANIME_ALL[2].Length - 1] )
						{
							apdat_.PlayBgmMain();
							return Pop();
						}
					}
				}
			}
			else return Update3();
			// Reached by every branch that did not return earlier, including those that popped
			// without returning the Pop result.
			return true;
		}
		
	}

}
