/*
 * Draws one scrollable, paged guest list window whose title, column headers, row contents, touch
 * areas and footer are chosen by the type argument. The page_ field picks which column set is
 * shown, and scrollValue_ and select_ pick the first visible row and the highlighted row. The rows
 * come from ary1, plus ary2 for the finish-bonus list, and guestData_ is read for the friend list.
 * The drawing order is fixed: window and box, then the header, then at most five rows with their
 * touch regions, then the scroll bar, then the footer, and finally one extra touch registration.
 * Every PushFontSize inside is matched by a BackFontSize in the same branch, so the font size is
 * back to normal before the next text is drawn.
 */
using System.IO;

using bririlin.unity.surface;
using surface;
using bririlin.unity.ui;
using bririlin.unity.util;
using bririlin.unity.input;
using bririlin.unity.audio;
using bririlin.unity;

using java.util;
using java.lang;

using data;
using event1;

namespace form {
	/// <summary>
	/// 下層のウインドウ
	/// </summary>
	public partial class SubForm : MyFormBase {
		public void Draw_guestSelectCommon(Graphics g, int type){
			// headH2 is 3*5-2 = 13, and every vertical position below subtracts headH2/2, which is
			// 6 in integer division, to pull the layout up to make room for the taller title bar.
			int headerH = 3;
			int headH2 = headerH * 5 - 2;

			string s = string.Empty;

			// Picks the title text for each list mode, and the paged ones embed page_+1 against a
			// fixed page count. Any type not listed leaves the title empty.
			if(type == 45){
				s = MyFormBase.LT("参加希望者 <0>/4", page_+1);
			}else if(type == 46){
				s = MyFormBase.LT("参加者の追加 <0>/4", page_+1);
			}
			else if(type == TYPE_GAMEROOM2_SELE_GUEST){
				s = MyFormBase.LT("参加希望者 <0>/4", page_+1);
			}else if(type == TYPE_GAMEROOM2_SELE_GUESTADD){
				s = MyFormBase.LT("参加者の追加 <0>/4", page_+1);
			}else if(type == TYPE_CHARA_INFO_GOODFRIEND_LIST){
				s = MyFormBase.LT("仲良しﾘｽﾄ");
			}else if(type == TYPE_CLERK_MANAGE){
				s = MyFormBase.LT("店員編成 <0>/2", page_+1);
			}
			else if(type == 34){
				s = MyFormBase.LT("出場者の選択 <0>/3", page_+1);
			}
			else if(type == 23){
				s = MyFormBase.LT("お客一覧 <0>/4", page_+1);
			}
			else if(type == TYPE_GAMEROOM2_FINISH_BONUS){
				s = MyFormBase.LT("参加者一覧 <0>/2", page_+1);
			}
			else if(type == TYPE_DEVEL_NV_SELE_DEVELOPER){
				s = MyFormBase.LT("開発者を選択");
			}

			apdat_.DrawWindow(g, 220, DEF_WSIZE_H1 + headH2, 0, s);
			// With headH2 = 13, the inner box spans y 68 to 68+110+13 = 191, which holds the
			// header line and the five row slots.
			apdat_.DrawBox(g, 17, 74 - headH2 / 2, 219, 74 - headH2 / 2 + 110 + headH2);
			
			// The title-bar arrow is drawn only for the paged modes, so the friend list and the
			// developer list get none.
			if(type == TYPE_CLERK_MANAGE || type == 45 || type == 46 || type == TYPE_GAMEROOM2_SELE_GUEST || type == TYPE_GAMEROOM2_SELE_GUESTADD || type == 34 || type == 23 || type == TYPE_GAMEROOM2_FINISH_BONUS){
				Draw_titleBarArrow(g, 220, DEF_WSIZE_H1 + headH2);
			}
			
			
			int posx = 0;
			int posy = 0;
			int posx2 = 0;
			int posy2 = 0;
			
			Font font = g.GetFont();
			// The header line sits at y 70-6 = 64, and each branch below draws the column labels
			// for the current page_ of its mode.
			posy = 70 - headH2 / 2;
			g.SetColor(SC_WINDOW_BLACK);
			if(type == TYPE_CLERK_MANAGE){
				if(page_ == 0){
					g.DrawString(MyFormBase.LT("名前"),30, posy);
					posx = 135;
					posy2 = posy;
					// Icon positions here are offset 18 to the left of their label, which is the
					// same width the rows use for the icon before each name.
					Draw_icon(g, posx - 18, posy2, 28, 1);
					g.DrawString(MyFormBase.LT("仲良し"),posx, posy);
					g.DrawString(MyFormBase.LT("人気"),184, posy);
				}else if(page_ == 1){
					g.DrawString(MyFormBase.LT("接客"),65, posy);
					g.DrawString(MyFormBase.LT("清掃"),120, posy);
					g.DrawString(MyFormBase.LT("給料"),185, posy);
				}
			} else if(type == 34){
				g.SetColor(SC_WINDOW_BLACK);
				if(page_ == 0){
					g.DrawString(MyFormBase.LT("名前"),30, posy);
					g.DrawString(MyFormBase.LT("ﾊﾞﾄﾙｷｬﾗ"),117, posy);
					g.DrawString(MyFormBase.LT("強さ"),182, posy);
				}else if(page_ == 1){
					posx = 67;
					g.DrawImage(apdat_.resCom_.img[38], posx, posy + 2);
					posx = 104;
					Draw_icon(g, posx, posy - 2, 19, 0);
					g.DrawString(GuestData.PARAM_NAME[0] ,posx + 18, posy);
					posx = 171;
					g.DrawString(MyFormBase.LT("出場数"),posx, posy);
				}else if(page_ == 2){
					posx = 61;

					g.DrawString(MyFormBase.LT("勝ち数"),posx, posy);

					posx = 117;
					g.DrawString(MyFormBase.LT("負け数"),posx, posy);
					posx = 183;
					
					// In English the win-rate label moves from x 183 to 174 to fit the longer
					// text.
					if(En()){
						posx = 174;
					}
					g.DrawString(MyFormBase.LT("勝率"),posx, posy);
				}
			}else if(type == TYPE_GAMEROOM2_SELE_GUEST || type == TYPE_GAMEROOM2_SELE_GUESTADD){
				// The favour column header shows the icon of the game room's current base game, so
				// the header changes with the selected game.
				GameData gameData = udat_.GetGameRoomGameData();
				BaseGameData baseGameData = gameData.GetBaseGameData();
				if(page_ == 0){
					g.DrawString(MyFormBase.LT("名前"),30, posy);
					posx = 125;
					Draw_icon(g,posx, posy - 2, 6, baseGameData.icon_);
					g.DrawString(MyFormBase.LT("好み"),posx+18, posy);
					
					posx = 175;
					Draw_icon(g,posx, posy - 2, 18, 0);
					g.DrawString(MyFormBase.LT("費用"),posx+18, posy);
				}else if(page_ == 1){
					g.DrawString(MyFormBase.LT("名前"),30, posy);
					g.DrawString(MyFormBase.LT("ﾊﾞﾄﾙｷｬﾗ"),117, posy);
					g.DrawString(MyFormBase.LT("強さ"),182, posy);
					
				}else if(page_ == 2){
					g.DrawString(MyFormBase.LT("名前"),30, posy);
					posx = 135;
					if (En()){
						// The English layout moves both the icon and the label 5 pixels left and
						// uses the translated fee label, while the other layout draws the fee text
						// as a literal.
						Draw_icon(g, posx - 18 -5, posy, 28, 1);
						g.DrawString(MyFormBase.LT("仲良し"), posx-5, posy);
						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString(MyFormBase.LT("1ﾌﾟﾚｲ料金") ,164, posy);
					}else{
						Draw_icon(g, posx - 18, posy, 28, 1);
						g.DrawString(MyFormBase.LT("仲良し"), posx, posy);
						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString("1ﾌﾟﾚｲ料金" ,169, posy);
					}
				}else if(page_ == 3){
					posx = 71;
					// The four parameter names are centred at x 71, 111, 151 and 191, which match
					// the row values drawn 40 apart further down.
					for(int i = 0; i < 4; i++){
						posx2 = posx + (40) * i;
						posy2 = posy;
						g.DrawString(GuestData.PARAM_NAME[i] ,posx2, posy2, Graphics.TOP | Graphics.HCENTER);
					}
				}
			}else if(type == 45 || type == 46){
				// The types 45 and 46 read the vacance game data instead of the game room data,
				// but otherwise use the same header layout as the game room guest lists.
				GameData gameData = udat_.GetVacanceGameData();
				BaseGameData baseGameData = gameData.GetBaseGameData();
				if(page_ == 0){
					g.DrawString(MyFormBase.LT("名前"),30, posy);
					posx = 125;
					Draw_icon(g,posx, posy - 2, 6, baseGameData.icon_);
					g.DrawString(MyFormBase.LT("好み"),posx+18, posy);
					posx = 152;
					g.DrawString(MyFormBase.LT("費用"),posx+18, posy);
					
				}else if(page_ == 1){
					g.DrawString(MyFormBase.LT("名前"),30, posy);
					g.DrawString(MyFormBase.LT("ﾊﾞﾄﾙｷｬﾗ"),117, posy);
					g.DrawString(MyFormBase.LT("強さ"),182, posy);
					
				}else if(page_ == 2){
					g.DrawString(MyFormBase.LT("名前"),30, posy);
					posx = 135;
					
					Draw_icon(g, posx - 18, posy, 28, 1);
					if(En()){
						// This English layout draws both labels one pixel lower at font size 10,
						// and the size is restored before leaving the branch.
						PushFontSize(g, 10);
						g.DrawString(MyFormBase.LT("仲良し"), posx, posy + 1);
						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString(MyFormBase.LT("1ﾌﾟﾚｲ料金") ,169, posy + 1);
						BackFontSize(g);
					}else{
						g.DrawString(MyFormBase.LT("仲良し"), posx, posy );
						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString("1ﾌﾟﾚｲ料金" ,169, posy);
					}
				}else if(page_ == 3){
					posx = 71;
					for(int i = 0; i < 4; i++){
						posx2 = posx + (40) * i;
						posy2 = posy;
						g.DrawString(GuestData.PARAM_NAME[i] ,posx2, posy2, Graphics.TOP | Graphics.HCENTER);
					}
				}
			}else if(type == 23){
				if(page_ == 0){
					g.DrawString(MyFormBase.LT("名前"),30, posy);
					g.DrawString(MyFormBase.LT("ﾊﾞﾄﾙｷｬﾗ"),117, posy);
					g.DrawString(MyFormBase.LT("強さ"),182, posy);
				}else if(page_ == 1){
					g.DrawString(MyFormBase.LT("名前"),30, posy);
					posx = 135;
					posy2 = posy;
					if(En()){
						Draw_icon(g, posx - 18, posy2, 28, 1);
						PushFontSize(g, 10);
						g.DrawString(MyFormBase.LT("仲良し"),posx-2, posy);
						posx = 169;
						g.DrawString(MyFormBase.LT("ﾌﾟﾚｲ料金"),posx-2, posy);
						BackFontSize(g);
					}else{
						Draw_icon(g, posx - 18, posy2, 28, 1);
						g.DrawString(MyFormBase.LT("仲良し"),posx, posy);
						posx = 169;
						g.DrawString(MyFormBase.LT("ﾌﾟﾚｲ料金"),posx, posy);
					}
				}else if(page_ == 2){
					posx = 71;
					for(int i = 0; i < 4; i++){
						posx2 = posx + (40) * i;
						posy2 = posy;
						g.DrawString(GuestData.PARAM_NAME[i] ,posx2, posy2, Graphics.TOP | Graphics.HCENTER);
					}
				}else if(page_ == 3){
					g.SetColor(SC_WINDOW_BLACK);
					posx = 65;
					posy2 = posy;
					// Medal page header: image 38 at x 65, then the medal label centred at
					// 89+10+3+25 = 127, then the prize label at 165.
					g.DrawImage(apdat_.resCom_.img[38], posx, posy2+3);
					posx = 89;
					g.DrawString(MyFormBase.LT("メダル数"),posx + 10 + 3 + 25, posy2, Graphics.TOP | Graphics.HCENTER);
					posx = 165;
					g.DrawString(MyFormBase.LT("景品獲得"),posx, posy);
					
				}
			}else if(type == TYPE_GAMEROOM2_FINISH_BONUS){
				if(page_ == 0){
					g.DrawString(MyFormBase.LT("名前"),30, posy);
					GameData gameData = udat_.GetGameRoomGameData();
					BaseGameData baseGameData = gameData.GetBaseGameData();
					// Only the first entry of gameRoomUpValue_ is used, and it picks both the icon
					// and the parameter name shown here; the rows read the same entry again on
					// page 0.
					int upValueId = baseGameData.gameRoomUpValue_[0];
					posx = 129;
					if(En()){
						Draw_icon(g,posx-4, posy - 2, 19, upValueId);
						PushFontSize(g, 10);
						g.DrawString(GuestData.PARAM_NAME[upValueId],posx+18-4, posy);
						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString(MyFormBase.LT("上昇"),184, posy);
						BackFontSize(g);
					}else{
						Draw_icon(g,posx, posy - 2, 19, upValueId);
						g.DrawString(GuestData.PARAM_NAME[upValueId],posx+18, posy);
						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString(MyFormBase.LT("上昇"),188, posy);
					}
				}else if(page_ == 1){
					g.DrawString(MyFormBase.LT("名前"),30, posy);
					posx = 135;
					posy2 = posy;
					Draw_icon(g, posx - 18, posy2, 28, 1);
					if(En()){
						PushFontSize(g, 10);
					}
					g.DrawString(MyFormBase.LT("仲良し"),posx, posy);
					posx = 169;
					g.DrawString(MyFormBase.LT("ﾌﾟﾚｲ料金"),posx, posy);
					if(En()){
						BackFontSize(g);
					}
				}
			}else if(type == TYPE_CHARA_INFO_GOODFRIEND_LIST){
				// The header is centred on x 120 as one block of icon plus text: w = 18 + text
				// width, the icon starts at 120 - w/2 and the text 18 pixels after it.
				GuestData guest = guestData_;
				g.SetColor(SC_WINDOW_BLACK);
				string s2 = MyFormBase.LT("<0>さんと仲良しな人達", guest.name_);
				int w = 18 + font.StringWidth(s2);
				Draw_icon(g,120 - w / 2, posy - 2, 24, guest.id_);
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString(s2 ,120 - w /2 + 18, posy);
			}else if(type == TYPE_DEVEL_NV_SELE_DEVELOPER){
				posx = 30;
				// Developer header columns are at x 30 for the name, 124 for parameter 0 and 174
				// for parameter 1, and i-1 selects both the icon and the parameter name.
				for(int i = 0; i < 3; i++){
					posx2 = posx;
					if(i == 1){
						posx2 = posx + 94;
					}else if(i == 2){
						posx2 = posx + 144;
					}
					posy2 = posy;
					
					if(i == 0){
						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString(MyFormBase.LT("名前"),posx2, posy2);
					}else{
						Draw_icon(g,posx2, posy2 - 2, 19, i-1);
						g.SetColor(SC_WINDOW_BLACK);
						if(En()){
							PushFontSize(g, 9);
						}
						g.DrawString(GuestData.PARAM_NAME[i-1] ,posx2+18, posy2);
						if(En()){
							BackFontSize(g);
						}
					}
				}
			}
			
			
			posx = 30;
			posy = 98 - headH2 / 2;
			// At most five rows are drawn, starting at scrollValue_. For example, with
			// scrollValue_ = 3 and 10 entries, items 3 to 7 are drawn in slots drawi 0 to 4.
			for(int i = scrollValue_; i < ary1.Size(); i++){
				int drawi = i - scrollValue_;
				if(drawi >= 5){
					break;	
				}
				
				GuestData guest = null;
				// For these two types ary1 holds JInteger indexes into apdat_.guestData_. The
				// values -1 and -2 mark placeholder rows and leave guest null; every other type
				// casts the element straight to GuestData.
				if(type == 45 || type == TYPE_GAMEROOM2_SELE_GUEST){
					// int型なのでデータ取り出し方法が変わります
					int guestIdx = ((JInteger)ary1.ElementAt(i)).IntValue();
					if(guestIdx != -1 && guestIdx != -2){
						guest = apdat_.guestData_[guestIdx];
					}
				}
				else{
					guest = (GuestData)ary1.ElementAt(i);
				}
				
				
				posx2 = posx;
				// Each slot is 19+3 = 22 pixels high, starting at 98-6 = 92 plus 1. For example,
				// drawi 2 is drawn at y 92 + 44 + 1 = 137.
				posy2 = posy + drawi * (19+headerH) + headerH / 2;
				if(type == TYPE_CHARA_INFO_GOODFRIEND_LIST){
					posx2 += 8;
				}
				
				// Friend list rows are shifted 8 pixels right and only get a touch area here.
				// Their selection cursor is drawn later with a different offset, and they get no
				// fill highlight.
				if(type == TYPE_CHARA_INFO_GOODFRIEND_LIST){
					TouchOption topt = TouchOption.Create().Margin(20,20,10,10);

					// The key code passed to AddTouch is 11 only when the list has more entries
					// than the five visible slots, and 10 otherwise. The id ORs the absolute list
					// index i into 131072, so the handler gets the index and not the slot.
					int keyc = ary1.Size() > 5 ? 11 : 10;

					GameView.AddTouch(g, keyc,
						posx2 - 7, posy2 - 2 - headerH / 2,
						191, (16+headerH), 131072 | i, topt
					);
				}else{
					
					// Rows of the finish-bonus list get no highlight and no touch area, so that
					// list is display-only.
					if(type != TYPE_GAMEROOM2_FINISH_BONUS){
						//選択状態
						if(i == select_){
							g.SetColor(SC_WINDOW_SELECT);
							g.FillRect(posx2 - 7, posy2 - 2 - headerH / 2, 191,(16+headerH));
						}
						
						// タッチ判定
						bool add = true;
						// In TYPE_GAMEROOM2_SELE_GUEST, flag 16 is set only on the placeholder
						// rows where guest is null; in every other mode it is set on all rows.
						if(type == TYPE_GAMEROOM2_SELE_GUEST){
							add = false;
							if(guest == null){
								add = true;
							}
						}
						
						TouchOption topt = TouchOption.Create().Margin(20,20,10,10);
						if(add){
							topt.Flag(16);
						}

						int keyc = ary1.Size() > 5 ? 11 : 10;

						GameView.AddTouch(g, keyc,
							posx2 - 7, posy2 - 2 - headerH / 2,
							191, (16+headerH), 131072 | i, topt
						);
					}
					
					// Image 147 is drawn left of the row for guests flagged new_, and in the four
					// join list modes also for guests whose isJoinGameRoom_ is false.
					if(guest != null && guest.new_){
						g.DrawImage(apdat_.resCom_.img[147],posx2-20, posy2 + 2 );
					}
					
					if(guest != null){
						if(type_ == TYPE_GAMEROOM2_SELE_GUEST || type_ == TYPE_GAMEROOM2_SELE_GUESTADD || type_ == 45 || type_ == 46){
							if(!guest.isJoinGameRoom_){
								g.DrawImage(apdat_.resCom_.img[147],posx2-20, posy2 + 2 );
							}
						}
					}
					
					// 選択されているゲスト画像
					if(i == select_){
						apdat_.resCom_.seb[21].Draw(g,posx2-9,posy2+8, apdat_.resCom_.img);
					}
				}
				
				// A null guest re-reads the element as a JInteger: -1 draws the invite entry with
				// sprite frame 0, and any other value draws the second placeholder entry with
				// frame 1.
				if(guest == null){
					int guestIdx = ((JInteger)ary1.ElementAt(i)).IntValue();
					if(guestIdx == -1){
						string s1 = MyFormBase.LT("参加者を誘う");
						g.SetColor(SC_WINDOW_BLACK);
						
						apdat_.DrawSeb(g, posx2 - 1 + 8, posy2 + 6, 
						               apdat_.resCom_.seb[53], 
						               apdat_.resCom_.img[217], 0);
						
						g.DrawString(s1 ,(posx2 - 1) + 16 + 2, posy2);
						
						
					}else{
						string s1 = MyFormBase.LT("おまかせ");
						g.SetColor(SC_WINDOW_BLACK);
						
						apdat_.DrawSeb(g, posx2 - 1 + 8, posy2 + 6, 
						               apdat_.resCom_.seb[53], 
						               apdat_.resCom_.img[217], 1);
						
						g.DrawString(s1 ,(posx2 - 1) + 16 + 2, posy2);
					}
				}else{
					// In the friend list, charaType_ 0 draws a clipped face-and-body portrait on a
					// back rectangle and 1 draws the icon; any other value draws no portrait. The
					// other modes always use the icon.
					if(type == TYPE_CHARA_INFO_GOODFRIEND_LIST){
						if(guest.charaType_ == 0){
							Draw_charaBackRect(g, posx2 - 1, posy2 - 2, 16, 16 );
							Draw_charaClip(g, posx2 - 1, posy2 - 1, guest.faceImg_, guest.bodyImg_, 1, 15, 14 );
						}else if(guest.charaType_ == 1){
							Draw_icon(g,posx2 - 1, posy2 - 2, 24, guest.id_);
						}
					}else{
						Draw_icon(g,posx2 - 1, posy2 - 2, 24, guest.id_);
					}

					if(type == TYPE_CLERK_MANAGE){
						if(page_ == 0){
							g.SetColor(SC_WINDOW_BLACK);
							if(En()){
								int offsetY = 0;
								Font font2 = g.GetFont();
								// The name width is measured at the current font and the first
								// matching threshold picks the size and a small downward offset.
								// For example, a width of 105 passes none of the 130 and 120 tests
								// but passes the 100 test, so it is drawn at size 9, one pixel
								// lower. Names under 90 use size 12.
								if(font2.StringWidth(guest.name_) >= 130){
									PushFontSize(g, 7);
									offsetY = 2;
								}else if(font2.StringWidth(guest.name_) >= 120){
									PushFontSize(g, 8);
									offsetY = 2;
								}else if(font2.StringWidth(guest.name_) >= 100){
									PushFontSize(g, 9);
									offsetY = 1;
								}else if(font2.StringWidth(guest.name_) >= 90){
									PushFontSize(g, 10);
									offsetY = 1;
								}else{
									PushFontSize(g, 12);
								}
								g.DrawString(guest.name_ , posx2 + 18, posy2 + offsetY);
								BackFontSize(g);
							}else{
								g.DrawString(guest.name_ , posx2 + 18, posy2);
							}

							guest.Draw_goodFriendNum(g,152,posy2 + 1);
							posx2 = 210;
							// Page 0 of staff management shows the friend count at x 152 and the
							// GetClerkPopular value right-aligned near x 210.
							apdat_.DrawNumImage(g,11,guest.GetClerkPopular(),posx2  ,posy2 + 1 ,0, 4);
						}else if(page_ == 1){
							posx2 = 86;
							apdat_.DrawNumImage(g,11,guest.GetClerkData(1),posx2  ,posy2 + 1 ,0, 4);
							posx2 = 100 + 40 + 1;
							apdat_.DrawNumImage(g,11,guest.GetClerkData(2),posx2  ,posy2 + 1 ,0, 4);
							posx2 = 210;
							
							// GetClerkData(1) and (2) fill the two number columns, and
							// GetClerkData(0) is drawn as money at x 210.
							apdat_.Draw_money(g, posx2  ,posy2  ,guest.GetClerkData(0) ,11);
						}
					} else if(type == 34){
						if(page_ == 0){
							// A guest is greyed out when tmData_.IsEntryAble rejects them or when
							// IsTmHoliday is true; either condition alone is enough.
							int col = tmData_.IsEntryAble(guest) ? SC_WINDOW_BLACK : SC_WINDOW_GRAY;
							if(guest.IsTmHoliday()){
								col = SC_WINDOW_GRAY;
							}
							g.SetColor(col);
							if(En()){
								Font font2 = g.GetFont();
								int offsetY = 0;
								if(font2.StringWidth(guest.name_) >= 130){
									PushFontSize(g, 7);
									offsetY = 2;
								}else if(font2.StringWidth(guest.name_) >= 120){
									PushFontSize(g, 8);
									offsetY = 2;
								}else if(font2.StringWidth(guest.name_) >= 100){
									PushFontSize(g, 9);
									offsetY = 1;
								}else if(font2.StringWidth(guest.name_) >= 90){
									PushFontSize(g, 10);
									offsetY = 1;
								}else{
									PushFontSize(g, 12);
								}
								g.DrawString(guest.name_ , posx2 + 18, posy2 + offsetY);
								BackFontSize(g);
							}else{
								g.DrawString(guest.name_ , posx2 + 18, posy2);
							}

							// GetTmCharaEva gives one value that drives both the rank icon,
							// through GetTmCharaRankIndex, and the meter, so the two always agree.
							Draw_icon(g,posx2 + 150 - 49, posy2 - 2 + 16 - 1, 13, guest.tmUseChara_);
							int eva = guest.GetTmCharaEva();
							int rankIndex = GuestData.GetTmCharaRankIndex(eva);
							Draw_icon(g,posx2 +125 + 8,posy2 -1 + 1, 23, rankIndex);
							Draw_tmParamMeter(g, posx2 + 145, posy2 + 1, eva);
						}else if(page_ == 1){
							posx2 = 78;
							apdat_.DrawNumImage(g, 17, guest.gameLv_, posx2, posy2 + 1 ,0, 4);
							posx2 = 141;
							apdat_.DrawNumImage(g,11,guest.GetParam(0),posx2  ,posy2 + 1 ,0, 4);
							int winc = guest.tmResult_[0];
							int losec = guest.tmResult_[1];
							posx2 = 203;
							// The match count drawn here is the total of wins and losses from
							// tmResult_.
							apdat_.Draw_count2(g, posx2, posy2 + 1, winc + losec, 9);
						}else if(page_ == 2){
							int winc = guest.tmResult_[0];
							int losec = guest.tmResult_[1];
							int win = 0;
							// The win rate is an integer percentage rounded down, and it stays 0
							// when no matches were played so the division is never by zero. For
							// example, 3 wins and 1 loss give 300/4 = 75.
							if(winc + losec > 0){
								win = winc * 100 / (winc + losec);
							}
							posx2 = 89;
							apdat_.DrawNumImage(g,9,winc,posx2  ,posy2 + 1 ,0, 4);
							posx2 = 144;
							apdat_.DrawNumImage(g,9,losec,posx2  ,posy2 + 1 ,0, 4);
							posx2 = 205;
							apdat_.Draw_parsent(g, posx2, posy2 + 1, win, 9, 4);
						}
					} else if(type == TYPE_GAMEROOM2_SELE_GUEST || type == TYPE_GAMEROOM2_SELE_GUESTADD){
						GameData gameData = udat_.GetGameRoomGameData();
						int yofs = 0;
						
						if(page_ == 0){
							g.SetColor(SC_WINDOW_BLACK);
							if(En()){
								Font font2 = g.GetFont();
								int offsetY = 0;
								if(font2.StringWidth(guest.name_) >= 130){
									PushFontSize(g, 7);
									offsetY = 2;
								}else if(font2.StringWidth(guest.name_) >= 120){
									PushFontSize(g, 8);
									offsetY = 2;
								}else if(font2.StringWidth(guest.name_) >= 100){
									PushFontSize(g, 9);
									offsetY = 1;
								}else if(font2.StringWidth(guest.name_) >= 90){
									PushFontSize(g, 10);
									offsetY = 1;
								}else{
									PushFontSize(g, 12);
								}
								g.DrawString(guest.name_ , posx2 + 18, posy2 + offsetY);
								BackFontSize(g);
							}else{
								g.DrawString(guest.name_ , posx2 + 18, posy2);
							}
							posx2 = 159;
							// gameFavor_ is indexed by the game room's baseGameDataId_, so the
							// favour value shown depends on the current game, and the cost comes
							// from GetGRCost.
							apdat_.DrawNumImage(g,11,guest.gameFavor_[gameData.baseGameDataId_] ,posx2  ,posy2 + 1 ,0, 4);
							posx2 = 209;
							apdat_.DrawNumImage(g,18,guest.GetGRCost() ,posx2  ,posy2 ,0, 4);
						}else if(page_ == 1){
							g.SetColor(SC_WINDOW_BLACK);
							if(En()){
								Font font2 = g.GetFont();
								int offsetY = 0;
								if(font2.StringWidth(guest.name_) >= 130){
									PushFontSize(g, 7);
									offsetY = 2;
								}else if(font2.StringWidth(guest.name_) >= 120){
									PushFontSize(g, 8);
									offsetY = 2;
								}else if(font2.StringWidth(guest.name_) >= 100){
									PushFontSize(g, 9);
									offsetY = 1;
								}else if(font2.StringWidth(guest.name_) >= 90){
									PushFontSize(g, 10);
									offsetY = 1;
								}else{
									PushFontSize(g, 12);
								}
								g.DrawString(guest.name_ , posx2 + 18, posy2 + offsetY);
								BackFontSize(g);
							}else{
								g.DrawString(guest.name_ , posx2 + 18, posy2);
							}

							Draw_icon(g,posx2 + 150 - 49, posy2 - 2 + 16, 13, guest.tmUseChara_);
							int eva = guest.GetTmCharaEva();
							int rankIndex = GuestData.GetTmCharaRankIndex(eva);
							Draw_icon(g,posx2 +125 + 8,posy2 -1 + 1, 23, rankIndex);
							Draw_tmParamMeter(g, posx2 + 145, posy2 + 1, eva);
						}else if(page_ == 2){
							g.SetColor(SC_WINDOW_BLACK);
							if(En()){
								Font font2 = g.GetFont();
								int offsetY = 0;
								if(font2.StringWidth(guest.name_) >= 130){
									PushFontSize(g, 7);
									offsetY = 2;
								}else if(font2.StringWidth(guest.name_) >= 120){
									PushFontSize(g, 8);
									offsetY = 2;
								}else if(font2.StringWidth(guest.name_) >= 100){
									PushFontSize(g, 9);
									offsetY = 1;
								}else if(font2.StringWidth(guest.name_) >= 90){
									PushFontSize(g, 10);
									offsetY = 1;
								}else{
									PushFontSize(g, 12);
								}
								g.DrawString(guest.name_ , posx2 + 18, posy2 + offsetY);
								BackFontSize(g);
							}else{
								g.DrawString(guest.name_ , posx2 + 18, posy2);
							}
							guest.Draw_goodFriendNum(g,160-8,posy2 + 1);
							posx2 = 210;
							
							apdat_.Draw_plusMoney(g, posx2  ,posy2  , guest.playMoneyAdd_goodFriend_,9, 4);
							
						}else if(page_ == 3){
							// yofs holds an x coordinate here. With posx2 = 30 the four values are
							// drawn at 83, 123, 163 and 203, just to the right of the centred
							// header names.
							for(int param = 0; param < 4; param++){
								yofs = posx2 + 53 + 40 * param;
								apdat_.DrawNumImage(g,11,guest.GetParam(param),yofs  ,posy2 + 1 ,0, 4);
							}
						}
					}else if(type == 45 || type == 46){
						GameData gameData = udat_.GetVacanceGameData();
						int yofs = 0;
						
						if(page_ == 0){
							g.SetColor(SC_WINDOW_BLACK);
							g.DrawString(guest.name_ , posx2 + 18, posy2);
							yofs = 159;
							apdat_.DrawNumImage(g,11,guest.gameFavor_[gameData.baseGameDataId_] ,yofs  ,posy2 + 1 ,0, 4);
							// These vacance lists show GetActivityJoinCost as money, where the
							// game room lists show GetGRCost.
							apdat_.Draw_money(g, 210, posy2 + 1, guest.GetActivityJoinCost(), 11);
						}else if(page_ == 1){
							g.SetColor(SC_WINDOW_BLACK);
							g.DrawString(guest.name_ , posx2 + 18, posy2);
							Draw_icon(g,posx2 + 150 - 49, posy2 - 2 + 16, 13, guest.tmUseChara_);
							int eva = guest.GetTmCharaEva();
							int rankIndex = GuestData.GetTmCharaRankIndex(eva);
							Draw_icon(g,posx2 +125 + 8,posy2 -1 + 1, 23, rankIndex);
							Draw_tmParamMeter(g, posx2 + 145, posy2 + 1, eva);
						}else if(page_ == 2){
							g.SetColor(SC_WINDOW_BLACK);
							g.DrawString(guest.name_ , posx2 + 18, posy2);
							guest.Draw_goodFriendNum(g,160-8,posy2 + 1);
							posx2 = 210;

							apdat_.Draw_plusMoney(g, posx2  ,posy2  , guest.playMoneyAdd_goodFriend_,9, 4);
							
						}else if(page_ == 3){
							for(int param = 0; param < 4; param++){
								yofs = posx2 + 53 + 40 * param;
								apdat_.DrawNumImage(g,11,guest.GetParam(param),yofs  ,posy2 + 1 ,0, 4);
							}
						}
					}
					else if(type == 23){
						
						int yofs = 0;
						// In mode 23 only pages 0 and 1 draw the name; pages 2 and 3 show numbers
						// only.
						if(page_ == 0 || page_ == 1){
							g.SetColor(SC_WINDOW_BLACK);
							g.DrawString(guest.name_ , posx2 + 18, posy2);
						}

						if(page_ == 0){
							Draw_icon(g,posx2 + 150 - 49, posy2 - 2 + 16, 13, guest.tmUseChara_);
							int eva = guest.GetTmCharaEva();
							int rankIndex = GuestData.GetTmCharaRankIndex(eva);
							Draw_icon(g,posx2 +125 + 8,posy2 -1 + 1, 23, rankIndex);
							Draw_tmParamMeter(g, posx2 + 145, posy2 + 1, eva);
						}else if(page_ == 1){
							guest.Draw_goodFriendNum(g,152,posy2 + 1);
							apdat_.Draw_plusMoney(g, 210, posy2 + 1, guest.Get1PlayMoney(true) ,9, 4);
						}else if(page_ == 2){
							for(int param = 0; param < 4; param++){
								yofs = posx2 + 53 + 40 * param;
								apdat_.DrawNumImage(g,11,guest.GetParam(param),yofs  ,posy2 + 1 ,0, 4);
							}
						}else if(page_ == 3){
							int num = 0;
								
							num = guest.gameLv_;
							apdat_.DrawNumImage(g,17,num,78,posy2+1,0, 4);
							num = guest.medal_[0];
								
							
							apdat_.Draw_medalValue(g, 139, posy2 + 1, num, 9, 4);
							
							// Only the first element of the array from GetUfoGetParam is drawn,
							// followed by a right-aligned unit label.
							int[] ary = guest.GetUfoGetParam();
	                        num = ary[0];
							apdat_.DrawNumImage(g,11,num,156 + 40,posy2 + 1,0, 4);
							g.SetColor(SC_WINDOW_BLACK);
							// This check compares the language code directly instead of calling
							// En(). The en-US layout draws the label at size 7, two pixels right
							// and two lower.
							if(Language.GetLanguageCode() == "en-US"){
								PushFontSize(g, 7);
								g.DrawString(MyFormBase.LT("種"), 212, posy2 + 2, Graphics.TOP | Graphics.RIGHT);
								BackFontSize(g);
							}else{
								g.DrawString(MyFormBase.LT("種"), 210, posy2, Graphics.TOP | Graphics.RIGHT);
							}
						}
					}else if(type == TYPE_GAMEROOM2_FINISH_BONUS){
						int yofs = 0;
						if(page_ == 0 || page_ == 1 ){
							g.SetColor(SC_WINDOW_BLACK);
							if(En()){
								Font font2 = g.GetFont();
								int offsetY = 0;
								if(font2.StringWidth(guest.name_) >= 130){
									PushFontSize(g, 7);
									offsetY = 2;
								}else if(font2.StringWidth(guest.name_) >= 120){
									PushFontSize(g, 8);
									offsetY = 2;
								}else if(font2.StringWidth(guest.name_) >= 100){
									PushFontSize(g, 9);
									offsetY = 1;
								}else if(font2.StringWidth(guest.name_) >= 90){
									PushFontSize(g, 10);
									offsetY = 1;
								}else{
									PushFontSize(g, 12);
								}
								g.DrawString(guest.name_ , posx2 + 18, posy2 + offsetY);
								BackFontSize(g);
							}else{
								g.DrawString(guest.name_ , posx2 + 18, posy2);
							}

						}

						if(page_ == 0){
							GameData gameData = udat_.GetGameRoomGameData();
							BaseGameData baseGameData = gameData.GetBaseGameData();
							int upValueId = baseGameData.gameRoomUpValue_[0];
							posx2 = 165;
							apdat_.DrawNumImage(g,11,guest.GetParam(upValueId),posx2 ,posy2 + 1, 0,4);
							
							// ary2 is read in step with ary1 at the same index i, so it must have
							// at least as many entries. Element 2 of its int[] is the amount drawn
							// as the increase.
							int[] ary =(int[])ary2.ElementAt(i);
							int accAdd = ary[2];
	
							apdat_.Draw_plusValue(g, 210, posy2 + 1, accAdd,9, 4);
							
						}else if(page_ == 1){
							guest.Draw_goodFriendNum(g,152,posy2 + 1);

							apdat_.Draw_plusMoney(g, 210, posy2 + 1, guest.Get1PlayMoney(true) ,9, 4);
						}else if(page_ == 2){
							for(int param = 0; param < 4; param++){
								yofs = posx2 + 53 + 40 * param;
								apdat_.DrawNumImage(g,11,guest.GetParam(param),yofs  ,posy2 + 1 ,0, 4);
							}
						}
					}else if(type == TYPE_CHARA_INFO_GOODFRIEND_LIST){
						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString(guest.name_ , posx2 + 20, posy2);
						GuestData guest2 = guestData_;
						// The icon appears only when goodFriend_appearWin_ is set for this guest's
						// id, and its frame is 1 when both guests have the same gender and 0
						// otherwise.
						if(guest2.goodFriend_appearWin_[guest.id_]){
							int add = 1;
							if(guest2.gender_ != guest.gender_){
								add = 0;
							}
							Draw_icon(g,posx2 - 18, posy2, 28, add);
						}
						int c2 = 18;
						// A friendship value of 0 is drawn with number style 11, and any other
						// value with style 18.
						if(guest2.goodFriend_[guest.id_] == 0){
							c2 = 11;
						}
						apdat_.DrawNumImage(g,c2,guest2.goodFriend_[guest.id_],210,posy2 + 1 ,0, 4);
						if(i == select_){
							// The friend list draws its own selection cursor 10 pixels further
							// left than the shared one, to match its row offset.
							apdat_.resCom_.seb[21].Draw(g,posx2-9-10,posy2+8, apdat_.resCom_.img);
						}
						
					}else if(type == TYPE_DEVEL_NV_SELE_DEVELOPER){
						g.SetColor(SC_WINDOW_BLACK);
						if(En()){
							Font font2 = g.GetFont();
							int offsetY = 0;
							if(font2.StringWidth(guest.name_) >= 130){
								PushFontSize(g, 7);
								offsetY = 2;
							}else if(font2.StringWidth(guest.name_) >= 120){
								PushFontSize(g, 8);
								offsetY = 2;
							}else if(font2.StringWidth(guest.name_) >= 100){
								PushFontSize(g, 9);
								offsetY = 1;
							}else if(font2.StringWidth(guest.name_) >= 90){
								PushFontSize(g, 10);
								offsetY = 1;
							}else{
								PushFontSize(g, 12);
							}
							g.DrawString(guest.name_ , posx2 + 18, posy2 + offsetY);
							BackFontSize(g);
						}else{
							g.DrawString(guest.name_ , posx2 + 18, posy2);
						}
						for(int param = 0; param < 2; param++){
							// The two parameter values go at posx2+131 and posx2+181, which is 161
							// and 211 for the default x of 30.
							int yofs = posx2 + 100 + 31 + 50 * param;
							int val = guest.GetParam(param);
							apdat_.DrawNumImage(g,11,val,yofs  ,posy2 + 1 ,0, 4);
						}
						
					}
					
				}
			}
			
			
			// The scroll bar takes scrollValue_, the last index ary1.Size()-1 and the five-row
			// page, the same values the row loop uses.
			apdat_.DrawVerticalScroll2(g, 221, 85 - headH2 / 2, 4, 110 + headH2, scrollValue_, ary1.Size() - 1, 5);
			
			
			// posx2 is reused as the footer's y position, 200+1+6 = 207, and is shared by every
			// footer branch below.
			posx2 = 100 + 100 + 1 + headH2 / 2;
			if(type == TYPE_GAMEROOM2_FINISH_BONUS){
				int wfw = 152;

				// With wfw = 152, the two icons sit at x 44 and 196 on either side of the centred
				// message.
				Draw_twoFaceCharaIcon_president(g,
					120 - wfw / 2,
					120 + wfw / 2,
					posx2 - 1 - 1
				);
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString(MyFormBase.LT("お疲れさまでした!"), 120, posx2, Graphics.TOP | Graphics.HCENTER);
			}else if(type == TYPE_GAMEROOM2_SELE_GUEST|| type == 45 ){
				string s1 = MyFormBase.LT("参加します");
				// The count of udat_.activityCapList_ and the label are laid out as one block of
				// width 34 plus the text width, centred on x 120; the count starts at the left
				// edge and the label is right-aligned to the right edge.
				int w = 34 + font.StringWidth(s1);
				apdat_.Draw_divValue(g, 120 - w / 2, posx2 + 1,udat_.activityCapList_.Size()
				                     ,7,11,1);
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString(s1,120 + w / 2, posx2, Graphics.TOP | Graphics.RIGHT);
			}else if(type == TYPE_CHARA_INFO_GOODFRIEND_LIST){
				posy2 = posx2;
				string s1 = MyFormBase.LT("仲良し");
				posx = 27;
				int goodFriendNum = 0;
				GuestData guest2 = guestData_;
				// Every element of ary1 is cast to GuestData and counted when guestData_ marks it
				// in goodFriend_appearWin_. That is the same test that puts the icon on each row,
				// so the total counts the whole list and not only the visible rows.
				for(int i = 0; i < ary1.Size(); i++){
					GuestData guest = (GuestData)ary1.ElementAt(i);
					if(guest2.goodFriend_appearWin_[guest.id_]){
						goodFriendNum++;
					}
				}
				
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString(s1,posx, posy2);
				g.DrawString2(MyFormBase.LT("" ,goodFriendNum),posx + 56 + 11, posy2 + 1, Graphics.TOP | Graphics.RIGHT);
				string s2 = MyFormBase.LT("1ﾌﾟﾚｲ料金");

				int plusValue =guestData_.playMoneyAdd_goodFriend_ ;
				posx = 103;
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString(s2,posx, posy2);
				// The fee shown is the listed guest's own playMoneyAdd_goodFriend_, drawn at x
				// 207.
				apdat_.Draw_plusMoney(g, posx + 104, posy2+1,plusValue ,9, 4);
				
			}else{
				g.SetColor(SC_WINDOW_BLACK);
				// Any type without a matching case leaves the footer text empty, but the text is
				// still drawn centred at x 120.
				string s1 = string.Empty;
				if(type == 44){
					s1 = MyFormBase.LT("ゲームを選択してください");
				}else if(type == 34){
					s1 = MyFormBase.LT("出場選手を選択してください");
				}else if(type == 23){
					s1 = MyFormBase.LT("タッチで詳細");
				}
				else if(type == TYPE_CLERK_MANAGE){
					s1 = MyFormBase.LT("タッチで詳細");
				}
				else if(type == TYPE_GAMEROOM2_SELE_GUESTADD || type == 46){
					s1 = MyFormBase.LT("参加者を選択してください");
				}else if(type == TYPE_DEVEL_NV_SELE_DEVELOPER){
					s1 = MyFormBase.LT("開発者を選択してください");
				}
				
				g.DrawString(s1,120, posx2, Graphics.TOP | Graphics.HCENTER);
			}
			
			// This extra touch is registered after all row touches, once per call and for every
			// type.
			GameView.AddTouch(2, TouchOption.Create(2));
		}
	}
}
