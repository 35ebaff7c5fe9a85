/*
 * One update tick for a SubForm, chosen by type_: it reads key state from canvas_ and soft-label
 * presses from apdat_, then changes the shared cursor fields (select_, page_, scrollValue_,
 * value1_, value2_, workI_) that drive what is shown. Most screens share one pattern: repeat keys
 * 131072 and 524288 step a vertical index with wrap-around, repeat keys 65536 and 262144 step a
 * horizontal one, a pulse of key 1048576 confirms, and soft label 3 goes back. Confirming usually
 * builds a child SubForm, sets its fields and calls Push, while finishing calls Pop, so nested
 * screens pass state through fields set before the push. Several types hand off to shared handlers
 * such as Update_guestSelectCommon. Branches that end the tick early return false or the result of
 * Push or Pop; all other paths set err_method and return true.
 */
using data;
using game;
using bririlin.common;
using bririlin.common.cfg;
using bririlin.unity.util;
using kfw;
using kfw.panel;
using main;
using surface;
using System;
using Human = game.Human;
using Map = game.Map;
using Mapchip = game.Mapchip;

namespace form {

	public partial class SubForm : MyFormBase {
		/// <summary>
		/// Returns true when the tick runs to the end; some early exits return false and others
		/// return whatever Push or Pop returns.
		/// </summary>
		public bool Update3() {
			if (type_ == TYPE_GAMEROOM2_TOP) {
				// value1_ and value2_ are set to 3 whenever the cap value steps down or up, and
				// they count down by one per tick until they reach zero.
				if (value1_ > 0) {
					value1_--;
				}
				if (value2_ > 0) {
					value2_--;
				}
				// The top menu has four rows. Stepping back adds menuCount - 1 instead of
				// subtracting 1 so the modulo never sees a negative number: from 0, (0 + 3) % 4 =
				// 3.
				int menuCount = 4;
				if (canvas_.CheckKeyRepeat(131072)) {
					select_ = (select_ + (menuCount - 1)) % menuCount;
				}
				if (canvas_.CheckKeyRepeat(524288)) {
					select_ = (select_ + 1) % menuCount;
				}
				// Any change of row restarts the animation frame at the first entry of
				// Human.HUMAN_ANIME[3].
				if (oldSelect_ != select_) {
					frame_ = Human.HUMAN_ANIME[3][0];
				}
				// While select_ is -1, the horizontal keys step udat_.activityCapData_[0] through
				// 0..2 with wrap-around, and key 1048576 also counts as a forward step.
				if (select_ == -1) {
					int capCount = 3;
					if (canvas_.CheckKeyRepeat(65536)) {
						udat_.activityCapData_[0] = (udat_.activityCapData_[0] + (capCount - 1)) % capCount;
						value1_ = 3;
					}
					if (canvas_.CheckKeyRepeat(262144) || canvas_.CheckKeyRepeat(1048576)) {
						udat_.activityCapData_[0] = (udat_.activityCapData_[0] + 1 + capCount) % capCount;
						value2_ = 3;
					}
				} else if (select_ == 2) {
					if (canvas_.CheckKeyRepeat(65536) || canvas_.CheckKeyRepeat(262144)) {
						select_ = 3;
					}
				} else if (select_ == 3 && (canvas_.CheckKeyRepeat(65536) || canvas_.CheckKeyRepeat(262144))) {
					select_ = 2;
				}
				// oldSelect_ has to be stored after every change to select_ for this tick, so the
				// animation reset above only fires on the next real move.
				oldSelect_ = select_;
				// With Config.DEBUG_CMD on, holding key 64 also
				// counts as confirm. The same pattern repeats in the branches below.
				if (canvas_.CheckKeyPulse(1048576) || (Config.DEBUG_CMD && canvas_.CheckKeyState(64))) {
					SubForm subForm = null;
					// Row 0 runs event 29 once, on its first use only, and then opens game
					// selection; row 1 opens guest selection.
					if (select_ == 0) {
						if (!apdat_.CheckAlreadyEvent(29)) {
							apdat_.ExecEvent(29, null, null);
						}
						subForm = new SubForm(TYPE_GAMEROOM2_SELE_GAME);
					} else if (select_ == 1) {
						subForm = new SubForm(TYPE_GAMEROOM2_SELE_GUEST);
					} else if (select_ == 2 || select_ == 3) {
						// Row 2 refuses in order: event 93 when the cap list is empty, 120 when it
						// holds a single guest, 122 when grData_[0] is -1, and 8 when the hearts
						// cannot cover the total cost. Each refusal ends the tick with false and
						// changes nothing.
						if (select_ == 2) {
							if (udat_.activityCapList_.Size() == 0) {
								apdat_.ExecEvent(93, null, null);
								return false;
							}
							if (udat_.activityCapList_.Size() == 1) {
								apdat_.ExecEvent(120, null, null);
								return false;
							}
							if (udat_.grData_[0] == -1) {
								apdat_.ExecEvent(122, null, null);
								return false;
							}
							java.util.Vector capList = udat_.activityCapList_;
							// The cost is the sum of GetGRCost over every guest in the cap list:
							// for example 3 + 5 = 8 hearts for two guests.
							int totalCost = 0;
							for (int i = 0; i < capList.Size(); i++) {
								GuestData guestData = (GuestData)capList.ElementAt(i);
								totalCost += guestData.GetGRCost();
							}
							if (!udat_.ChPayHeart(totalCost)) {
								apdat_.ExecEvent(8, null, null);
								return false;
							}
							// Hearts are only taken after ChPayHeart has approved the full amount.
							// The finish form is then pushed, grNum_ goes up, and result_ 0 marks
							// a started run; row 3 instead closes with result_ 1.
							udat_.SubHeart(totalCost);
							SubForm finishForm = new SubForm(TYPE_GAMEROOM2_FINISH);
							Push(finishForm);
							udat_.grNum_++;
							result_ = 0;
						} else {
							result_ = 1;
							Pop();
						}
					}
					if (subForm != null) {
						Push(subForm);
					}
				} else if (apdat_.IsPushSoftLabel(3)) {
					Pop();
				} else if (apdat_.IsPushSoftLabel(56)) {
					// Soft label 56 reorders the activity cap list through
					// Proc_activityCapListSuffle.
					Proc_activityCapListSuffle();
				}
			} else if (type_ == TYPE_GAMEROOM2_SELE_GAME) {
				Update_gameSelectCommon(type_);
			} else if (type_ == TYPE_GAMEROOM2_SELE_GUEST || type_ == TYPE_GAMEROOM2_SELE_GUESTADD) {
				Update_guestSelectCommon(type_);
			} else if (type_ == TYPE_GAMEROOM2_FINISH) {
				Update_eventCommon(type_);
			} else if (type_ == TYPE_GAMEROOM2_FINISH_BONUS) {
				Update_guestSelectCommon(type_);
			} else if (type_ == 24) {
				// Vertical keys move through the guests in ary1, and horizontal keys cycle page_
				// through the ary2.Size() pages.
				int guestCount = ary1.Size();
				if (canvas_.CheckKeyRepeat(131072)) {
					select_ = (select_ + (guestCount - 1)) % guestCount;
				}
				if (canvas_.CheckKeyRepeat(524288)) {
					select_ = (select_ + 1) % guestCount;
				}
				// A five-row window follows the cursor. With select_ 7 and scrollValue_ 2, 2 + 5
				// <= 7 holds, so scrollValue_ becomes 7 - 5 + 1 = 3 and rows 3..7 are visible;
				// moving above the window pulls it up to select_.
				if (scrollValue_ > select_) {
					scrollValue_ = select_;
				}
				if (scrollValue_ + 5 <= select_) {
					scrollValue_ = select_ - 5 + 1;
				}
				int pageCount = ary2.Size();
				if (canvas_.CheckKeyRepeat(65536)) {
					page_ = (page_ + (pageCount - 1)) % pageCount;
				}
				if (canvas_.CheckKeyRepeat(262144)) {
					page_ = (page_ + 1) % pageCount;
				}
				if (canvas_.CheckKeyPulse(1048576) || (Config.DEBUG_CMD && canvas_.CheckKeyState(64))) {
					GuestData selectedGuest = (GuestData)ary1.ElementAt(select_);
					// Confirming clears the new_ mark on every guest in the list, not only on the
					// selected one.
					for (int j = 0; j < ary1.Size(); j++) {
						GuestData guest = (GuestData)ary1.ElementAt(j);
						guest.new_ = false;
					}
				} else if (apdat_.IsPushSoftLabel(3)) {
					Pop();
				}
			} else if (type_ == 25) {
				// There are two pages, so both horizontal keys flip page_ between 0 and 1 the same
				// way.
				if (canvas_.CheckKeyRepeat(65536)) {
					page_ = (page_ + 1) % 2;
				}
				if (canvas_.CheckKeyRepeat(262144)) {
					page_ = (page_ + 1) % 2;
				}
				if (canvas_.CheckKeyPulse(1048576)) {
					return Pop();
				}
				if (apdat_.IsPushSoftLabel(3)) {
					return Pop();
				}
			} else if (type_ == 26) {
				ItemData itemData = (ItemData)ary1.ElementAt(select_);
				// The left soft label becomes label 54 when the selected item can toggle auto
				// stock, and label 0 otherwise. SetSoftLabel is only called when the shown label
				// differs.
				string leftLabel = itemData.IsAutoStockChangeAble() ? AppData.softLabels_[54] : AppData.softLabels_[0];
				if (!GetLeftSoftLabel().Equals(leftLabel)) {
					SetSoftLabel(leftLabel, GetRightSoftLabel(), null, null);
				}
				int itemCount = ary1.Size();
				if (canvas_.CheckKeyRepeat(131072)) {
					select_ = (select_ + (itemCount - 1)) % itemCount;
				}
				if (canvas_.CheckKeyRepeat(524288)) {
					select_ = (select_ + 1) % itemCount;
				}
				if (scrollValue_ > select_) {
					scrollValue_ = select_;
				}
				if (scrollValue_ + 5 <= select_) {
					scrollValue_ = select_ - 5 + 1;
				}
				// Going back runs RefreshNew_item's counterpart RefreshNewItem before closing;
				// label 54 flips isAutoStock_ only on items that allow it.
				if (apdat_.IsPushSoftLabel(3)) {
					udat_.RefreshNewItem();
					Pop();
				} else if (apdat_.IsPushSoftLabel(54)) {
					ItemData selectedItem = (ItemData)ary1.ElementAt(select_);
					if (selectedItem.IsAutoStockChangeAble()) {
						selectedItem.isAutoStock_ = !selectedItem.isAutoStock_;
					}
				}
			} else if (type_ == 27) {
				// arys holds one list of machines per page. The size guard keeps an empty page
				// from being used as a modulo divisor, so select_ stays where it is there.
				int machineCount = arys[page_].Size();
				if (machineCount > 0) {
					if (canvas_.CheckKeyRepeat(131072)) {
						select_ = (select_ + (machineCount - 1)) % machineCount;
					}
					if (canvas_.CheckKeyRepeat(524288)) {
						select_ = (select_ + 1) % machineCount;
					}
				}
				int pageCount = arys.Length;
				int oldPage = page_;
				if (canvas_.CheckKeyRepeat(65536)) {
					page_ = (page_ + (pageCount - 1)) % pageCount;
				}
				if (canvas_.CheckKeyRepeat(262144)) {
					page_ = (page_ + 1) % pageCount;
				}
				// Switching page puts the cursor and the scroll window back at the top, because
				// the old index may not exist on the new page.
				if (oldPage != page_) {
					select_ = 0;
					scrollValue_ = 0;
				}
				int rowCount = 5;
				if (scrollValue_ > select_) {
					scrollValue_ = select_;
				}
				if (scrollValue_ + rowCount <= select_) {
					scrollValue_ = select_ - rowCount + 1;
				}
				if (canvas_.CheckKeyPulse(1048576) || (Config.DEBUG_CMD && canvas_.CheckKeyState(64))) {
					// The bounds check covers an empty page, where select_ 0 would not point at
					// any machine. Confirming opens type 28 with the chosen machine.
					if (select_ < arys[page_].Size()) {
						SubForm subForm = new SubForm(28);
						subForm.gameMachine_ = (GameMachine)arys[page_].ElementAt(select_);
						Push(subForm);
					}
				} else {
					if (apdat_.IsPushSoftLabel(3)) {
						return Pop();
					}
					if (apdat_.IsPushSoftLabel(58)) {
						if (arys[page_].Size() > 0) {
							// Soft label 58 switches to the main game form in state 4 and points
							// the camera at the selected machine, but only when the page has
							// machines.
							formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
							GameMachine gameMachine = (GameMachine)arys[page_].ElementAt(select_);
							apdat_.frmGame_.ChangeState(4);
							apdat_.camera.subGameMachine_ = gameMachine;
							apdat_.camera.ChangeState(0);
						}
					} else if (apdat_.IsPushSoftLabel(50)) {
						// Soft label 50 opens type 28 without setting gameMachine_.
						SubForm difficultForm = new SubForm(28);
						Push(difficultForm);
					}
				}
			} else if (type_ == 28) {
				// Moving the cursor copies the new machine's gameDifficult_ into value1_, so the
				// horizontal keys then edit that machine's setting.
				int machineCount = ary1.Size();
				if (machineCount > 0) {
					if (canvas_.CheckKeyRepeat(131072)) {
						select_ = (select_ + (machineCount - 1)) % machineCount;
					}
					if (canvas_.CheckKeyRepeat(524288)) {
						select_ = (select_ + 1) % machineCount;
					}
					if (oldSelect_ != select_) {
						GameMachine selectedMachine = (GameMachine)ary1.ElementAt(select_);
						value1_ = selectedMachine.gameDifficult_;
					}
				}
				// Difficulty cycles through 0..4. Each change is written back to the selected
				// machine at once, and UpdateParam is called on it.
				int difficultCount = 5;
				int oldDifficult = value1_;
				if (canvas_.CheckKeyRepeat(65536)) {
					value1_ = (value1_ + (difficultCount - 1)) % difficultCount;
				}
				if (canvas_.CheckKeyRepeat(262144)) {
					value1_ = (value1_ + 1) % difficultCount;
				}
				if (oldDifficult != value1_) {
					GameMachine changedMachine = (GameMachine)ary1.ElementAt(select_);
					changedMachine.gameDifficult_ = value1_;
					changedMachine.UpdateParam();
				}
				int rowCount = 5;
				if (scrollValue_ > select_) {
					scrollValue_ = select_;
				}
				if (scrollValue_ + rowCount <= select_) {
					scrollValue_ = select_ - rowCount + 1;
				}
				// oldSelect_ is saved after both key checks so the next tick can tell whether the
				// cursor moved.
				oldSelect_ = select_;
				if (!canvas_.CheckKeyPulse(1048576) && !(Config.DEBUG_CMD && canvas_.CheckKeyState(64))) {
					if (apdat_.IsPushSoftLabel(3)) {
						return Pop();
					}
					// Unless confirm is pressed, soft label 51 opens type 29, the screen that sets
					// every machine at once.
					if (apdat_.IsPushSoftLabel(51)) {
						SubForm allDifficultForm = new SubForm(29);
						Push(allDifficultForm);
					}
				}
			} else if (type_ == 29) {
				// Row 0 holds the value being edited and row 1 is the apply row; the horizontal
				// keys only act on row 0.
				int rowCount = 2;
				if (canvas_.CheckKeyRepeat(131072)) {
					select_ = (select_ + (rowCount - 1)) % rowCount;
				}
				if (canvas_.CheckKeyRepeat(524288)) {
					select_ = (select_ + 1) % rowCount;
				}
				if (select_ == 0) {
					int difficultCount = 5;
					int oldValue = workI_[WORKI_SETTING_VALUE];
					if (canvas_.CheckKeyRepeat(65536)) {
						workI_[WORKI_SETTING_VALUE] = (workI_[WORKI_SETTING_VALUE] + (difficultCount - 1)) % difficultCount;
					}
					if (canvas_.CheckKeyRepeat(262144)) {
						workI_[WORKI_SETTING_VALUE] = (workI_[WORKI_SETTING_VALUE] + 1) % difficultCount;
					}
					if (oldValue != workI_[WORKI_SETTING_VALUE]) {
						// When both keys repeat in the same tick, the left arrow effect is used.
						// The effect gets the arrow's stored x and y plus two fixed ids for that
						// side.
						bool isLeft = canvas_.CheckKeyRepeat(65536);
						TouchEffect touchEffect = GameView.GetInstance().AddEffect(7, 0, 0, -1, null);
						touchEffect.arg_ = new int[]
						{
							workI_[isLeft ? WORKI_SETTING_ARROW1_X : WORKI_SETTING_ARROW2_X],
							workI_[isLeft ? WORKI_SETTING_ARROW1_Y : WORKI_SETTING_ARROW2_Y],
							isLeft ? 359 : 360,
							isLeft ? 88 : 89,
							0
						};
					}
				}
				// Confirm, or soft label 1, only applies the setting from row 1. On row 0 it does
				// nothing, so the value must be chosen first.
				if (canvas_.CheckKeyPulse(1048576) || (Config.DEBUG_CMD && canvas_.CheckKeyState(64)) || apdat_.IsPushSoftLabel(1)) {
					if (select_ != 0) {
						apdat_.ExecEvent(124, BaseGameData.INFO_DIFFICULTSTR3[0][workI_[WORKI_SETTING_VALUE]], null);
						for (int k = 0; k < udat_.gameMachineList_.Size(); k++) {
							GameMachine gameMachine = (GameMachine)udat_.gameMachineList_.ElementAt(k);
							// GetGameData is called before GetBaseGameData on each machine, and
							// its result is not kept.
							gameMachine.GetGameData();
							BaseGameData baseGameData = gameMachine.GetBaseGameData();
							// Machines whose playHow_ is 0 take the value as it is; all others
							// take it mirrored. A chosen value of 1 gives those machines 4 - 1 =
							// 3.
							gameMachine.gameDifficult_ = ((baseGameData.playHow_ == 0) ? workI_[WORKI_SETTING_VALUE] : (4 - workI_[WORKI_SETTING_VALUE]));
							gameMachine.UpdateParam();
						}
						return Pop();
					}
				} else {
					if (apdat_.IsPushSoftLabel(3)) {
						return Pop();
					}
				}
			} else if (type_ == 30) {
				int cornerCount = ary1.Size();
				if (canvas_.CheckKeyRepeat(131072)) {
					select_ = (select_ + (cornerCount - 1)) % cornerCount;
				}
				if (canvas_.CheckKeyRepeat(524288)) {
					select_ = (select_ + 1) % cornerCount;
				}
				int rowCount = 5;
				if (scrollValue_ > select_) {
					scrollValue_ = select_;
				}
				if (scrollValue_ + rowCount <= select_) {
					scrollValue_ = select_ - rowCount + 1;
				}
				// Confirming opens type 31 for the selected corner. Going back refreshes the
				// corner new marks, closes, and ends the tick with false.
				if (canvas_.CheckKeyPulse(1048576) || (Config.DEBUG_CMD && canvas_.CheckKeyState(64))) {
					SpCornerData spCornerData = (SpCornerData)ary1.ElementAt(select_);
					SubForm cornerForm = new SubForm(31);
					cornerForm.spCornerData_ = spCornerData;
					Push(cornerForm);
				} else if (apdat_.IsPushSoftLabel(3)) {
					udat_.RefreshNew_spCornerData();
					Pop();
					return false;
				}
			} else if (type_ == 31 || type_ == 32 || type_ == 33) {
				// Type 33 plays its jingle only on frame 1. All three types page through ary1 with
				// the horizontal keys.
				if (type_ == 33 && frame_ == 1) {
					apdat_.PlayJingle(14);
				}
				int pageCount = ary1.Size();
				if (canvas_.CheckKeyRepeat(65536)) {
					page_ = (page_ + (pageCount - 1)) % pageCount;
				}
				if (canvas_.CheckKeyRepeat(262144)) {
					page_ = (page_ + 1) % pageCount;
				}
				if (canvas_.CheckKeyPulse(1048576) || (Config.DEBUG_CMD && canvas_.CheckKeyState(64))) {
					// Confirm and back both close the screen; only type 31 refreshes the corner
					// new marks first.
					if (type_ == 31) {
						udat_.RefreshNew_spCornerData();
					}
					Pop();
				} else if (apdat_.IsPushSoftLabel(3)) {
					if (type_ == 31) {
						udat_.RefreshNew_spCornerData();
					}
					Pop();
				}
			} else if (type_ == 77) {
				if (frame_ == 1) {
					apdat_.PlayJingle(8);
				}
				if (canvas_.CheckKeyPulse(1048576) || (Config.DEBUG_CMD && canvas_.CheckKeyState(64))) {
					// Confirm is ignored until frame_ reaches the last value of MANYHUMAN_ANIME.
					// The first guest in ary1 is then set to state 1 and the screen closes.
					if (frame_ >= MANYHUMAN_ANIME[MANYHUMAN_ANIME.Length - 1]) {
						GuestData newGuest = (GuestData)ary1.ElementAt(0);
						newGuest.ChangeState(1);
						Pop();
					}
				}
			} else if (type_ == TYPE_GETGUEST_CAP_FINISH || type_ == TYPE_GETGUEST_POPULAR_BUILD) {
				// Holding key 1048576 runs the loop twice, so Update_anime advances two steps per
				// tick.
				int loopCount = 1;
				if (canvas_.CheckKeyState(1048576)) {
					loopCount = 2;
				}
				for (int l = 0; l < loopCount; l++) {
					// The jingle plays when the animation is in state 0 at frame 1.
					if (animeData_[0] == 0 && animeData_[1] == 1) {
						apdat_.PlayJingle(8);
					}
					// A confirm only counts once Update_anime returns true. Every guest in ary1 is
					// then set to state 1 before the pop.
					if (Update_anime(type_)) {
						if (canvas_.CheckKeyPulse(1048576) || (Config.DEBUG_CMD && canvas_.CheckKeyState(64))) {
							for (int m = 0; m < ary1.Size(); m++) {
								GuestData guest = (GuestData)ary1.ElementAt(m);
								guest.ChangeState(1);
							}
							Pop();
						}
					}
				}
			} else if (type_ == 80) {
				// This screen has four tabs, moved with the vertical keys. Leaving tab 3 redraws
				// all forms.
				int pageCount = 4;
				if (canvas_.CheckKeyRepeat(131072)) {
					page_ = (page_ + (pageCount - 1)) % pageCount;
				}
				if (canvas_.CheckKeyRepeat(524288)) {
					page_ = (page_ + 1) % pageCount;
				}
				if (old_page_ != page_ && old_page_ == 3) {
					formMan_.DrawAllForms();
				}
				old_page_ = page_;
				if (canvas_.CheckKeyPulse(1048576) || (Config.DEBUG_CMD && canvas_.CheckKeyState(64))) {
					if (page_ == -1 || page_ == 0 || page_ == 1 || page_ == 2 || page_ == 3) {
						if (page_ == -1 || page_ == 0) {
							// On tab 0, a screen opened with isConfirm_ set just closes.
							if (isConfirm_) {
								return Pop();
							}
							// The chase only starts when the character is found in town and its
							// map cell has flag 8 set. Otherwise event 20 shows the guest's name
							// and the tick ends with false.
							Human human = udat_.GetCharaInTownFromCharaInfoWindow(guestData_);
							bool canChase = false;
							if (human != null) {
								Mapchip mapchip = Map.GetMapchip(human.address_[0], human.address_[1]);
								if (mapchip != null && BitUtil.Check(mapchip.GetMapchipData().flag_, 8)) {
									canChase = true;
								}
							}
							if (!canChase) {
								apdat_.ExecEvent(20, guestData_.name_, null);
								return false;
							}
							// The camera follows this character while the game form is in state 3,
							// and then becomes the current form.
							apdat_.camera.subPlayer_ = human;
							apdat_.frmGame_.ChangeState(3);
							apdat_.camera.ChangeState(1);
							formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
							return false;
						} else if (page_ == 1) {
							// Tabs 1 to 3 each open a child list for the same guest: items,
							// favourite games and good friends.
							SubForm itemForm = new SubForm(TYPE_CHARA_INFO_ITEMSELECT_UFO);
							itemForm.guestData_ = guestData_;
							return Push(itemForm);
						} else if (page_ == 2) {
							SubForm favorGameForm = new SubForm(TYPE_CHARA_INFO_FAVORGAME_LIST);
							favorGameForm.guestData_ = guestData_;
							return Push(favorGameForm);
						} else if (page_ == 3) {
							SubForm friendForm = new SubForm(TYPE_CHARA_INFO_GOODFRIEND_LIST);
							friendForm.guestData_ = guestData_;
							return Push(friendForm);
						}
					}
					return Pop();
				} else {
					if (apdat_.IsPushSoftLabel(3)) {
						return Pop();
					}
				}
			} else if (type_ == TYPE_CHARA_INFO_ITEMSELECT || type_ == TYPE_CHARA_INFO_ITEMSELECT_UFO) {
				Update_itemSelectCommon(type_);
			} else if (type_ == TYPE_CHARA_INFO_FAVORGAME_LIST) {
				Update_baseGameSelectCommon(type_);
			} else if (type_ == TYPE_CHARA_INFO_GOODFRIEND_LIST) {
				Update_guestSelectCommon(type_);
			} else if (type_ == TYPE_CLERK_MANAGE) {
				Update_guestSelectCommon(type_);
			} else if (type_ == TYPE_CLERK_INFO2 || type_ == TYPE_CLERK_INFO_RECRUIT) {
				// A non-null dialog_ means a dialog pushed earlier has returned. Its result is
				// handled before any keys, and result_ 0 is the first button.
				if (dialog_ != null) {
					int dialogId = dialog_.dialogId_;
					if (dialog_.result_ == 0) {
						if (type_ == TYPE_CLERK_INFO2) {
							GuestData firedGuest = guestData_;
							// The event id is 84 plus an offset from
							// GameUtil.Random(4). The fired guest is captured first so the id
							// stays available after the clerk is deleted.
							SubForm eventForm = apdat_.ExecEvent(84 + game.GameUtil.Random(4), null, null);
							eventForm.humanCharaIndex_ = firedGuest.id_;
							eventForm.humanCharaType_ = 1;
							Human firedClerk = null;
							// Looks up the Human in the clerk list whose chara data has the same
							// id as the fired guest, and deletes it if one is found.
							for (int i = 0; i < udat_.clerkList_.Size(); i++) {
								Human clerk = (Human)udat_.clerkList_.ElementAt(i);
								GuestData clerkData = clerk.GetCharaData();
								if (firedGuest.id_ == clerkData.id_) {
									firedClerk = clerk;
									break;
								}
							}
							if (firedClerk != null) {
								firedClerk.DeleteChara();
							}
							// After a firing, a TYPE_CHANGE_MAINFORM form is pushed; it switches
							// back to the game form on its next tick.
							apdat_.Push(new SubForm(TYPE_CHANGE_MAINFORM));
							return false;
						}
						if (type_ == TYPE_CLERK_INFO_RECRUIT) {
							// dialogId 0 is the hire dialog. It adds the clerk, queues a
							// get-object pop-up of type 2 for that id, a random event from four
							// ids starting at 88, and a popup message, then
							// falls through to clear the dialog and close.
							if (dialogId == 0) {
								GuestData recruit = (GuestData)ary1.ElementAt(page_);
								udat_.AppearClerk(recruit, false);
								SubForm getForm = new SubForm(TYPE_GET_OBJ);
								getForm.getObjType_ = 2;
								getForm.getObjValue_ = recruit.id_;
								Push(getForm);
								SubForm eventForm = apdat_.ExecEvent(88 + game.GameUtil.Random(4), null, null);
								eventForm.humanCharaType_ = 1;
								eventForm.humanCharaIndex_ = recruit.id_;
								apdat_.AddPopupMessage(15, recruit.name_);
							} else if (dialogId == 1) {
								return Pop();
							}
						}
						dialog_ = null;
						return Pop();
					}
					// Any other button just drops the dialog reference, and the screen carries on
					// handling input.
					dialog_ = null;
				}
				// In clerk info, scrollValue_ is the tab index (0 or 1) and not a scroll offset.
				// old_page_ keeps the previous tab so leaving tab 1 redraws all forms.
				if (type_ == TYPE_CLERK_INFO2) {
					int tabCount = 2;
					if (canvas_.CheckKeyRepeat(131072)) {
						scrollValue_ = (scrollValue_ + (tabCount - 1)) % tabCount;
					}
					if (canvas_.CheckKeyRepeat(524288)) {
						scrollValue_ = (scrollValue_ + 1) % tabCount;
					}
					if (old_page_ != scrollValue_ && old_page_ == 1) {
						formMan_.DrawAllForms();
					}
					if (scrollValue_ == 0) {
						// On tab 0, the horizontal keys step value1_ through the uniform ids in
						// ary1.
						int uniformCount = ary1.Size();
						int oldUniform = value1_;
						if (canvas_.CheckKeyRepeat(65536)) {
							value1_ = (value1_ + (uniformCount - 1)) % uniformCount;
						}
						if (canvas_.CheckKeyRepeat(262144)) {
							value1_ = (value1_ + 1) % uniformCount;
						}
						// A uniform change applies at once to every guest with charaType_ 1 and
						// state_ 1, not only to the guest shown.
						if (oldUniform != value1_) {
							int uniform = (int)ary1.ElementAt(value1_);
							for (int i = 0; i < apdat_.guestData_.Length; i++) {
								GuestData guest = apdat_.guestData_[i];
								if (guest.charaType_ == 1 && guest.state_ == 1) {
									guest.uniform_ = uniform;
								}
							}
						}
					}
				} else if (type_ == TYPE_CLERK_INFO_RECRUIT) {
					// When recruiting, the horizontal keys step page_ through the candidates in
					// ary1.
					int recruitCount = ary1.Size();
					if (canvas_.CheckKeyRepeat(65536)) {
						page_ = (page_ + (recruitCount - 1)) % recruitCount;
					}
					if (canvas_.CheckKeyRepeat(262144)) {
						page_ = (page_ + 1) % recruitCount;
					}
				}
				old_page_ = scrollValue_;
				if (canvas_.CheckKeyPulse(1048576) || (Config.DEBUG_CMD && canvas_.CheckKeyState(64))) {
					if (type_ == TYPE_CLERK_INFO2) {
						if (scrollValue_ == 0) {
							if (isConfirm_) {
								return Pop();
							}
							// The chase from tab 0 only runs when charaInfoChase_ is 1. It uses
							// the same map-flag check as type 80 but shows no event on failure.
							if (charaInfoChase_ == 1) {
								Human human = udat_.GetCharaInTownFromCharaInfoWindow(guestData_);
								bool canChase = false;
								if (human != null) {
									Mapchip mapchip = Map.GetMapchip(human.address_[0], human.address_[1]);
									if (mapchip != null && BitUtil.Check(mapchip.GetMapchipData().flag_, 8)) {
										canChase = true;
									}
								}
								if (!canChase) {
									return false;
								}
								apdat_.camera.subPlayer_ = human;
								apdat_.frmGame_.ChangeState(3);
								apdat_.camera.ChangeState(1);
								formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
								return false;
							}
						} else if (scrollValue_ == 1) {
							SubForm friendForm = new SubForm(TYPE_CHARA_INFO_GOODFRIEND_LIST);
							friendForm.guestData_ = guestData_;
							return Push(friendForm);
						}
					} else if (type_ == TYPE_CLERK_INFO_RECRUIT) {
						// Confirming on the recruit screen asks a yes/no hire question with
						// dialogId 0, which is answered on a later tick above.
						GuestData recruit = (GuestData)ary1.ElementAt(page_);
						dialog_ = MakeDialog(MyFormBase.LT("<0>さんを<br>雇用しますか", recruit.name_), MyFormBase.LT(BUTTONSTR_HAI_IIE));
						dialog_.dialogId_ = 0;
						Push(dialog_);
					}
				} else if (apdat_.IsPushSoftLabel(3)) {
					if (type_ == TYPE_CLERK_INFO2) {
						return Pop();
					}
					if (type_ == TYPE_CLERK_INFO_RECRUIT) {
						// Going back while recruiting does not close at once. It asks a yes/no
						// question with dialogId 1.
						dialog_ = MakeDialog(MyFormBase.LT("今回の採用は見送りますか"), MyFormBase.LT(BUTTONSTR_HAI_IIE));
						dialog_.dialogId_ = 1;
						Push(dialog_);
					}
				} else if (apdat_.IsPushSoftLabel(53)) {
					// Soft label 53 refuses to fire the last clerk (event 83) or hero 0 (event
					// 130); otherwise it asks a yes/no firing question.
					GuestData firedGuest = guestData_;
					if (udat_.clerkList_.Size() == 1) {
						apdat_.ExecEvent(83, null, null);
					} else if (guestData_.id_ == GuestData.GetHeroData(0).id_) {
						apdat_.ExecEvent(130, guestData_.name_, null);
					} else {
						dialog_ = MakeDialog(MyFormBase.LT("<0>さんを<br>解雇しますか", firedGuest.name_), MyFormBase.LT(BUTTONSTR_HAI_IIE));
						Push(dialog_);
					}
				}
			} else if (type_ == TYPE_TENANT_INFO_NEWVER) {
				// The data comes from gameMachine_ when one is set, and otherwise from the stored
				// baseGameData_ and gameData_ fields.
				GameMachine machine = gameMachine_;
				BaseGameData baseGameData = null;
				GameData gameData = null;
				if (machine != null) {
					baseGameData = machine.GetBaseGameData();
				} else {
					baseGameData = baseGameData_;
				}
				if (machine != null) {
					gameData = machine.GetGameData();
				} else {
					gameData = gameData_;
				}
				// subForm_ holds a child pushed earlier. Its result and type are read once and the
				// reference is cleared. A type 21 child that returns 0 while setInfo_ is 1 removes
				// the game from the list, shows popup 17 and goes back to the game form.
				if (subForm_ != null) {
					int childResult = subForm_.result_;
					int childType = subForm_.type_;
					subForm_ = null;
					if (childType == 21 && childResult == 0 && gameData.setInfo_ == 1) {
						udat_.gameDataList_.RemoveElement(gameData);
						apdat_.AddPopupMessage(17, gameData.name_);
						formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
						return false;
					}
				}
				// The vertical keys page through ary3.
				int pageCount = ary3.Size();
				if (canvas_.CheckKeyRepeat(131072)) {
					page_ = (page_ + (pageCount - 1)) % pageCount;
				}
				if (canvas_.CheckKeyRepeat(524288)) {
					page_ = (page_ + 1) % pageCount;
				}
				// A two-option row on page 0 is only used for a placed machine whose playHow_ is 4
				// or whose game is a developed one.
				if (page_ == 0 && machine != null && (baseGameData.playHow_ == 4 || gameData.IsDevelopGameData())) {
					int rowCount = 2;
					if (canvas_.CheckKeyRepeat(65536)) {
						select_ = (select_ + (rowCount - 1)) % rowCount;
					}
					if (canvas_.CheckKeyRepeat(262144)) {
						select_ = (select_ + 1) % rowCount;
					}
				}
				if (canvas_.CheckKeyPulse(1048576) || (Config.DEBUG_CMD && canvas_.CheckKeyState(64))) {
					if (isConfirm_) {
						return Pop();
					}
					int infoType = baseGameData.GetInfoType();
					// On page 0 with option 0, a machine of info type 2 opens item selection,
					// running event 106 the first time.
					if (infoType == 2 && select_ == 0 && page_ == 0 && machine != null) {
						if (!apdat_.CheckAlreadyEvent(106)) {
							apdat_.ExecEvent(106, machine.GetGameData().name_, null);
						}
						SubForm itemForm = new SubForm(TYPE_TENANT_INFO_ITEMSELECT_UFO);
						itemForm.gameMachine_ = machine;
						return Push(itemForm);
					}
					// A developed game's option 0 opens a name panel limited to 14, and
					// SetGameDataName2_onFinishMethod takes the result.
					if (gameData.IsDevelopGameData() && select_ == 0 && page_ == 0) {
						MainPanel namePanel = new MainPanel("ゲームの名前(全角７文字)", gameData.name_, 14);
						namePanel.Show(canvas_, new MainPanel.OnFinishMethod(SetGameDataName2_onFinishMethod));
					} else {
						// Any other info type except 3 opens the difficulty screen (type 90) for
						// the machine, running event 35 the first time.
						if (infoType != 3 && page_ == 0 && machine != null) {
							if (!apdat_.CheckAlreadyEvent(35)) {
								apdat_.ExecEvent(35, null, null);
							}
							SubForm difficultForm = new SubForm(90);
							difficultForm.gameMachine_ = machine;
							return Push(difficultForm);
						}
						return Pop();
					}
				} else {
					if (apdat_.IsPushSoftLabel(3)) {
						return Pop();
					}
					// Soft label 18 does nothing here. Label 47 closes only when value1_ is 1 or
					// isConfirm_ is set; label 55 opens type 21, kept in subForm_ so its result is
					// checked above; label 57 opens type 30.
					if (!apdat_.IsPushSoftLabel(18)) {
						if (apdat_.IsPushSoftLabel(47)) {
							if (value1_ == 1 || isConfirm_) {
								return Pop();
							}
						} else if (apdat_.IsPushSoftLabel(55)) {
							subForm_ = new SubForm(21);
							subForm_.gameData_ = gameData;
							return Push(subForm_);
						} else if (apdat_.IsPushSoftLabel(57)) {
							Push(new SubForm(30));
						}
					}
				}
			} else if (type_ == TYPE_TENANT_INFO_ITEMSELECT_UFO) {
				Update_itemSelectCommon(type_);
			} else if (type_ == 90) {
				int rowCount = 2;
				if (canvas_.CheckKeyRepeat(131072)) {
					select_ = (select_ + (rowCount - 1)) % rowCount;
				}
				if (canvas_.CheckKeyRepeat(524288)) {
					select_ = (select_ + 1) % rowCount;
				}
				// Unlike type 29, each step here changes this one machine at once, so its
				// behaviour follows the shown value.
				if (select_ == 0) {
					int difficultCount = 5;
					int oldValue = workI_[WORKI_SETTING_VALUE];
					if (canvas_.CheckKeyRepeat(65536)) {
						workI_[WORKI_SETTING_VALUE] = (workI_[WORKI_SETTING_VALUE] + (difficultCount - 1)) % difficultCount;
					}
					if (canvas_.CheckKeyRepeat(262144)) {
						workI_[WORKI_SETTING_VALUE] = (workI_[WORKI_SETTING_VALUE] + 1) % difficultCount;
					}
					if (oldValue != workI_[WORKI_SETTING_VALUE]) {
						gameMachine_.gameDifficult_ = workI_[WORKI_SETTING_VALUE];
						gameMachine_.UpdateParam();
						bool isLeft = canvas_.CheckKeyRepeat(65536);
						TouchEffect touchEffect = GameView.GetInstance().AddEffect(7, 0, 0, -1, null);
						touchEffect.arg_ = new int[]
						{
							workI_[isLeft ? WORKI_SETTING_ARROW1_X : WORKI_SETTING_ARROW2_X],
							workI_[isLeft ? WORKI_SETTING_ARROW1_Y : WORKI_SETTING_ARROW2_Y],
							isLeft ? 359 : 360,
							isLeft ? 88 : 89,
							0
						};
					}
				}
				// Only row 1 commits. It runs event 105 with the game name, the info type's label
				// and the chosen value, joined by tabs.
				if (canvas_.CheckKeyPulse(1048576) || (Config.DEBUG_CMD && canvas_.CheckKeyState(64)) || apdat_.IsPushSoftLabel(1)) {
					if (select_ != 0) {
						int infoTypeIndex = gameMachine_.GetBaseGameData().GetInfoTypeIndex();
						string eventText = gameMachine_.GetGameData().name_ + "\t" + BaseGameData.INFO_DIFFICULTSTR4[infoTypeIndex] + "\t" + BaseGameData.INFO_DIFFICULTSTR3[infoTypeIndex][workI_[WORKI_SETTING_VALUE]];
						apdat_.ExecEvent(105, eventText, null);
						Pop();
					}
				} else {
					// Cancelling puts back the difficulty held in WORKI_SETTING_VALUE_INIT,
					// undoing the live edits made on row 0.
					if (apdat_.IsPushSoftLabel(3)) {
						gameMachine_.gameDifficult_ = workI_[WORKI_SETTING_VALUE_INIT];
						gameMachine_.UpdateParam();
						return Pop();
					}
				}
			} else if (type_ == TYPE_SHOPPING_TOP) {
				int rowCount = 2;
				if (canvas_.CheckKeyRepeat(131072)) {
					select_ = (select_ + (rowCount - 1)) % rowCount;
				}
				if (canvas_.CheckKeyRepeat(524288)) {
					select_ = (select_ + 1) % rowCount;
				}
				if (canvas_.CheckKeyPulse(1048576) || (Config.DEBUG_CMD && canvas_.CheckKeyState(64))) {
					// Both rows open the same item screen; value1_ 0 means buying and 1 means
					// selling.
					if (select_ == 0) {
						SubForm buyForm = new SubForm(TYPE_SHOPPING_ITEMSELECT);
						buyForm.value1_ = 0;
						return Push(buyForm);
					} else if (select_ == 1) {
						SubForm sellForm = new SubForm(TYPE_SHOPPING_ITEMSELECT);
						sellForm.value1_ = 1;
						return Push(sellForm);
					}
				} else if (apdat_.IsPushSoftLabel(3)) {
					return Pop();
				}
			} else if (type_ == TYPE_SHOPPING_ITEMSELECT) {
				// The first item is read before the cursor moves, so the soft label always matches
				// the row chosen on the previous tick.
				ItemData itemData = (ItemData)ary1.ElementAt(select_);
				string leftLabel = itemData.IsAutoStockChangeAble() ? AppData.softLabels_[54] : AppData.softLabels_[0];
				if (!GetLeftSoftLabel().Equals(leftLabel)) {
					SetSoftLabel(leftLabel, GetRightSoftLabel(), null, null);
				}
				UpdateHelpMsg(value1_);
				int itemCount = ary1.Size();
				if (canvas_.CheckKeyRepeat(131072)) {
					select_ = (select_ + (itemCount - 1)) % itemCount;
				}
				if (canvas_.CheckKeyRepeat(524288)) {
					select_ = (select_ + 1) % itemCount;
				}
				// page_ cycles through four pages with the horizontal keys.
				int pageCount = 4;
				if (canvas_.CheckKeyRepeat(65536)) {
					page_ = (page_ + (pageCount - 1)) % pageCount;
				}
				if (canvas_.CheckKeyRepeat(262144)) {
					page_ = (page_ + 1) % pageCount;
				}
				int rowCount = 5;
				if (scrollValue_ > select_) {
					scrollValue_ = select_;
				}
				if (scrollValue_ + rowCount <= select_) {
					scrollValue_ = select_ - rowCount + 1;
				}
				if (canvas_.CheckKeyPulse(1048576) || (Config.DEBUG_CMD && canvas_.CheckKeyState(64))) {
					// While the help message counter is above zero, the first confirm only resets
					// the help text.
					if (shopMode_helpMsgCnt > 0) {
						shopMode_helpMsgCnt = 0;
						SetHelpMsgInit(value1_);
						return false;
					}
					ItemData selectedItem = (ItemData)ary1.ElementAt(select_);
					// Buying is refused with event 7 when the unit price cannot be paid, and with
					// 147 when a flag-4 item is already owned or 999 are held. Selling needs at
					// least one held, or event 12 is shown.
					if (value1_ == 0) {
						if (!apdat_.ChPayMoney(selectedItem.GetPrice(0))) {
							apdat_.ExecEvent(7, null, null);
							return false;
						}
						if (BitUtil.Check(selectedItem.flag_, 4) && selectedItem.haveNum_ > 0) {
							apdat_.ExecEvent(147, null, null);
							return false;
						}
						if (selectedItem.haveNum_ >= 999) {
							apdat_.ExecEvent(147, null, null);
							return false;
						}
					} else if (selectedItem.haveNum_ <= 0) {
						apdat_.ExecEvent(12, null, null);
						return false;
					}
					// Flag-4 items are bought one at a time with no count screen. Everything else
					// opens the count picker with the item and the buy/sell mode.
					if (value1_ == 0 && BitUtil.Check(selectedItem.flag_, 4)) {
						udat_.BuyItem2(selectedItem, 1);
					} else {
						SubForm numForm = new SubForm(TYPE_SHOPPING_ITEMSELECT2);
						numForm.itemData_ = selectedItem;
						numForm.value1_ = value1_;
						Push(numForm);
					}
					return true;
				} else {
					if (apdat_.IsPushSoftLabel(3)) {
						// Going back marks every listed item as seen and no longer new, then
						// refreshes the new marks.
						for (int i2 = 0; i2 < ary1.Size(); i2++) {
							ItemData seenItem = (ItemData)ary1.ElementAt(i2);
							seenItem.isShopSee_ = true;
							seenItem.new_ = false;
						}
						udat_.RefreshNew_item();
						Pop();
					} else if (apdat_.IsPushSoftLabel(54)) {
						ItemData stockItem = (ItemData)ary1.ElementAt(select_);
						if (stockItem.IsAutoStockChangeAble()) {
							stockItem.isAutoStock_ = !stockItem.isAutoStock_;
						}
					}
				}
			} else if (type_ == TYPE_SHOPPING_ITEMSELECT2) {
				int minNum = 0;
				// Buying is capped so stock stays at most 999: with 990 held, at most 9 more.
				// Selling is capped at the amount held. The count never drops below 0.
				int maxNum = (value1_ == 0) ? (999 - itemData_.haveNum_) : itemData_.haveNum_;
				if (canvas_.CheckKeyRepeat(65536)) {
					value2_ = AppData.ClampMin(value2_ - 1, minNum);
				}
				if (canvas_.CheckKeyRepeat(262144)) {
					value2_ = AppData.ClampMax(value2_ + 1, maxNum);
				}
				if (canvas_.CheckKeyPulse(1048576)) {
					// A count of 0 closes without trading. The total is unit price times count,
					// for example 120 × 5 = 600, and it is checked for the buy as a whole.
					if (value2_ > 0) {
						ItemData tradeItem = itemData_;
						bool isBuy = value1_ == 0;
						int tradeNum = value2_;
						int unitPrice = tradeItem.GetPrice(isBuy ? 0 : 1);
						int totalPrice = unitPrice * tradeNum;
						if (isBuy) {
							if (!apdat_.ChPayMoney(totalPrice)) {
								apdat_.ExecEvent(7, null, null);
								return false;
							}
							udat_.BuyItem2(tradeItem, tradeNum);
						} else {
							udat_.SellItem2(tradeItem, tradeNum);
						}
					}
					return Pop();
				} else {
					if (apdat_.IsPushSoftLabel(3)) {
						return Pop();
					}
				}
			} else if (type_ == TYPE_NEWGAME) {
				// Page 1 waits at least ten frames. After that, it closes with result_ 1 on
				// confirm, or on its own once frame_ passes 59; the typed
				// name becomes the shop's.
				if (page_ == 1) {
					if (frame_ > 10) {
						if (frame_ > 59 || canvas_.CheckKeyPulse(1048576)) {
							apdat_.save_.strs[0] = apdat_.frmTitle_.newGameName_;
							result_ = 1;
							return Pop();
						}
					}
					return true;
				} else {
					int rowCount = 5;
					// A pulse of key 2, 8, 128 or 512 ends the tick with false before any other
					// input is read.
					if (canvas_.CheckKeyPulse(2) || canvas_.CheckKeyPulse(8) || canvas_.CheckKeyPulse(128) || canvas_.CheckKeyPulse(512)) {
						return false;
					}
					// This screen steps rows on key pulses, not repeats, through five rows: shop
					// name, hero name, face, character and start.
					if (canvas_.CheckKeyPulse(131072)) {
						select_ = (select_ + (rowCount - 1)) % rowCount;
					}
					if (canvas_.CheckKeyPulse(524288)) {
						select_ = (select_ + 1) % rowCount;
					}
					GuestData hero = GuestData.GetHeroData(0);
					// Row 2 cycles the face entries in ary1. A change sends the face image, index
					// and gender to SetNewGameCharaInfo and keeps the hero's current character.
					if (select_ == 2) {
						int faceCount = ary1.Size();
						int oldFace = workI_[WORKI_NEWGAME_FACEINDEX];
						if (canvas_.CheckKeyRepeat(65536)) {
							workI_[WORKI_NEWGAME_FACEINDEX] = (workI_[WORKI_NEWGAME_FACEINDEX] + (faceCount - 1)) % faceCount;
						}
						if (canvas_.CheckKeyRepeat(262144)) {
							workI_[WORKI_NEWGAME_FACEINDEX] = (workI_[WORKI_NEWGAME_FACEINDEX] + 1) % faceCount;
						}
						if (oldFace != workI_[WORKI_NEWGAME_FACEINDEX]) {
							int[] faceData = (int[])ary1.ElementAt(workI_[WORKI_NEWGAME_FACEINDEX]);
							SetNewGameCharaInfo(null, faceData[GuestData.FACEDATAIDX_01_IMGID], faceData[GuestData.FACEDATAIDX_02_INDEX], faceData[GuestData.FACEDATAIDX_00_GENDER], hero.tmUseChara_);
						}
					} else if (select_ == 3) {
						int charaCount = ary2.Size();
						int oldChara = workI_[WORKI_NEWGAME_BCHARAINDEX];
						if (canvas_.CheckKeyRepeat(65536)) {
							workI_[WORKI_NEWGAME_BCHARAINDEX] = (workI_[WORKI_NEWGAME_BCHARAINDEX] + (charaCount - 1)) % charaCount;
						}
						if (canvas_.CheckKeyRepeat(262144)) {
							workI_[WORKI_NEWGAME_BCHARAINDEX] = (workI_[WORKI_NEWGAME_BCHARAINDEX] + 1) % charaCount;
						}
						if (oldChara != workI_[WORKI_NEWGAME_BCHARAINDEX]) {
							ActChara actChara = (ActChara)ary2.ElementAt(workI_[WORKI_NEWGAME_BCHARAINDEX]);
							SetNewGameCharaInfo(hero.name_, hero.faceImg_, hero.faceIndex_, hero.gender_, actChara.id_);
						}
					}
					// workI2_ keeps arrow positions per row: index 0 for row 2 and 1 for row 3,
					// with x and y at 0 and 1 for the left arrow and at 2 and 3 for the right.
					if (select_ == 2 || select_ == 3) {
						int arrowX = 0;
						int arrowY = 0;
						if (canvas_.CheckKeyRepeat(65536)) {
							arrowX = workI2_[select_ - 2][0];
							arrowY = workI2_[select_ - 2][1];
							TouchEffect leftEffect = GameView.GetInstance().AddEffect(6, 0, 0, -1, null);
							leftEffect.arg_ = new int[]
							{
								2,
								arrowX,
								arrowY
							};
						}
						if (canvas_.CheckKeyRepeat(262144)) {
							arrowX = workI2_[select_ - 2][2];
							arrowY = workI2_[select_ - 2][3];
							TouchEffect rightEffect = GameView.GetInstance().AddEffect(6, 0, 0, -1, null);
							rightEffect.arg_ = new int[]
							{
								1,
								arrowX,
								arrowY
							};
						}
					}
					if (canvas_.CheckKeyPulse(1048576)) {
						if (select_ == 0) {
							// The shop name panel is limited to 14 and the hero name panel to 12.
							// Each has its own finish callback that stores the typed text.
							MainPanel shopNamePanel = new MainPanel("お店の名前(全角７文字)", MyFormBase.LT(apdat_.frmTitle_.newGameName_), 14);
							shopNamePanel.Show(canvas_, new MainPanel.OnFinishMethod(OnFinishMethod_SetNewGameName));
						} else if (select_ == 1) {
							MainPanel charaNamePanel = new MainPanel("店長の名前(全角６文字)", hero.name_, 12);
							charaNamePanel.Show(canvas_, new MainPanel.OnFinishMethod(OnFinishMethod_SetCharaName));
						} else {
							if (select_ != 2 && select_ != 3) {
								// Row 4 moves to page 1 and sets frame_ back to 0 so the wait
								// above starts over.
								if (select_ == 4) {
									page_ = 1;
									frame_ = 0;
								}
							}
						}
					} else if (apdat_.IsPushSoftLabel(3)) {
						// Backing out closes with result_ 0, which separates a cancel from the
						// finished result_ 1.
						result_ = 0;
						return Pop();
					}
				}
			} else if (type_ == TYPE_GET_OBJ || type_ == TYPE_GET_OBJ_TOGATHER) {
				if (frame_ == 1) {
					apdat_.PlayJingle(8);
				}
				if (canvas_.CheckKeyPulse(1048576) || (Config.DEBUG_CMD && canvas_.CheckKeyState(64))) {
					// The first confirm before frame 40 skips the animation to frame 40. A confirm
					// at or after 40 gives the reward chosen by getObjType_ and closes.
					if (frame_ < 40) {
						frame_ = 40;
					} else if (frame_ >= 40) {
						if (getObjType_ == 0) {
							apdat_.AddMoney(getObjValue_, 4);
						} else if (getObjType_ == 1) {
							// getObjValue_ is an index into the shared data array for the chosen
							// kind: guests for types 1 and 2, items for type 4, corners for type
							// 12.
							GuestData guest = apdat_.guestData_[getObjValue_];
							guest.ChangeState(1);
						} else if (getObjType_ == 2) {
							GuestData clerk = apdat_.guestData_[getObjValue_];
							clerk.ChangeState(1);
						} else if (getObjType_ == 3) {
							BaseGameData.GetGame(getObjValue_);
						} else if (getObjType_ == 4) {
							apdat_.itemData_[getObjValue_].AddItem();
							apdat_.AddPopupMessage(0, "" + apdat_.itemData_[getObjValue_].name_);
						} else if (getObjType_ == 12) {
							SpCornerData spCornerData = apdat_.spCornerData_[getObjValue_];
							spCornerData.ChangeState(1);
							// A corner reward also opens type 32 for that corner through apdat_.
							SubForm cornerForm = new SubForm(32);
							cornerForm.value1_ = spCornerData.id_;
							apdat_.Push(cornerForm);
						}
						return Pop();
					}
				}
			} else if (type_ == TYPE_GET_OBJ_FROM_CHARA || type_ == TYPE_GET_OBJ_FROM_AWARD || type_ == TYPE_GET_OBJ_FROM_AWARD_MANY || type_ == 99 || type_ == 100 || type_ == TYPE_GET_OBJ_KUMAX || type_ == TYPE_DEVEL_NV_COMPLETE) {
				if (frame_ == 1) {
					int jingle = 8;
					// The developed-game screen plays jingle 7 and gives nothing on confirm; the
					// other types play jingle 8.
					if (type_ == TYPE_DEVEL_NV_COMPLETE) {
						jingle = 7;
					}
					apdat_.PlayJingle(jingle);
				}
				if (canvas_.CheckKeyPulse(1048576) || (Config.DEBUG_CMD && canvas_.CheckKeyState(64))) {
					if (frame_ < 40) {
						frame_ = 40;
					} else if (frame_ >= 40) {
						if (type_ == TYPE_DEVEL_NV_COMPLETE) {
						} else if (getObjType_ == 0) {
							apdat_.AddMoney(getObjValue_, 4);
						} else if (getObjType_ == 1) {
							GuestData guest = apdat_.guestData_[getObjValue_];
							guest.ChangeState(1);
						} else if (getObjType_ == 3) {
							GameData gameData = BaseGameData.GetGame(getObjValue_);
							gameData.AddNum(1);
							apdat_.AddPopupMessage(11, gameData.name_);
						} else if (getObjType_ == 4) {
							// Award-many items add getObjValue2_ copies and report the count after
							// a tab; the others add one item.
							if (type_ == TYPE_GET_OBJ_FROM_AWARD_MANY) {
								apdat_.itemData_[getObjValue_].AddItem(getObjValue2_);
								apdat_.AddPopupMessage(21, "" + apdat_.itemData_[getObjValue_].name_ + "\t" + getObjValue2_);
							} else {
								apdat_.itemData_[getObjValue_].AddItem();
								apdat_.AddPopupMessage(0, "" + apdat_.itemData_[getObjValue_].name_);
							}
						} else if (getObjType_ == 8) {
							udat_.AddHeart(getObjValue_);
							apdat_.AddPopupMessage(9, "" + getObjValue_);
						} else if (getObjType_ == 9) {
							udat_.AddDevelPoint(getObjValue_);
							apdat_.AddPopupMessage(10, "" + getObjValue_);
						} else if (getObjType_ == 10) {
							apdat_.activityData_[getObjValue_].ChangeState(1);
							apdat_.AddPopupMessage(5, apdat_.activityData_[getObjValue_].name_);
						} else if (getObjType_ == 6) {
							// Type 6 sets two event flags and shows popup 24.
							udat_.OnEventFlg(32768);
							udat_.OnEventFlg(65536);
							apdat_.AddPopupMessage(24, null);
						}
						return Pop();
					}
				}
			} else {
				// This type gives its reward on its first tick with no input and closes at once.
				if (type_ == TYPE_GET_OBJ_WIN) {
					if (getObjType_ == 0) {
						apdat_.AddMoney(getObjValue_, 4);
					} else if (getObjType_ == 1) {
						GuestData guest = apdat_.guestData_[getObjValue_];
						guest.ChangeState(1);
					} else if (getObjType_ == 3) {
						BaseGameData.GetGame(getObjValue_);
					} else if (getObjType_ == 4) {
						apdat_.itemData_[getObjValue_].AddItem();
					} else if (getObjType_ == 7) {
						udat_.AddPopularActBonus(getObjValue_);
					}
					return Pop();
				}
				if (type_ == TYPE_BEFRIEND_ACTIVITY) {
					// The befriend screen goes through pages: 0 plays an animation, 1 and 2 reveal
					// the pair, 3 to 5 show the bonus kinds listed in ary2, and 6 pays out and
					// closes.
					if (frame_ == 1) {
						if (page_ == 1) {
							apdat_.PlayJingle(8);
						} else if (page_ == 3 || page_ == 4 || page_ == 5) {
							apdat_.PlaySe(21);
						}
					}
					if (page_ == 0) {
						Update_anime(type_);
					}
					if (canvas_.CheckKeyPulse(1048576) || (Config.DEBUG_CMD && canvas_.CheckKeyState(64))) {
						if (page_ == 0) {
							// On page 0 a confirm first jumps the animation to state 999, and a
							// second one moves on to page 1.
							if (animeData_[0] != 999) {
								ChangeAnimeState(999);
							} else {
								frame_ = 0;
								frame2_ = 0;
								page_ = 1;
							}
						} else if (page_ == 1) {
							// Pages 1 and 2 use BEFRIEND_ANIME[page_] as their length. A first
							// confirm skips to that frame and a second one moves on.
							if (frame_ < BEFRIEND_ANIME[page_]) {
								frame_ = BEFRIEND_ANIME[page_];
							} else {
								frame_ = 0;
								page_ = 2;
							}
						} else if (page_ == 2) {
							if (frame_ < BEFRIEND_ANIME[page_]) {
								frame_ = BEFRIEND_ANIME[page_];
							} else {
								GuestData guestA = apdat_.guestData_[value1_];
								GuestData guestB = apdat_.guestData_[value2_];
								// The friendship heart bonus is added when leaving page 2. The
								// first ary2 entry's kind (0, 1 or 2) picks page 4, 3 or 5, and
								// value3_ counts the entries used.
								int bonusHeart = GuestData.GetGoodFriendBonusHeart(guestA, guestB);
								udat_.AddHeart(bonusHeart);
								if (ary2.Size() > 0) {
									int[] bonus = (int[])ary2.ElementAt(0);
									if (bonus[0] == 0) {
										frame_ = 0;
										page_ = 4;
									} else if (bonus[0] == 1) {
										frame_ = 0;
										page_ = 3;
									} else if (bonus[0] == 2) {
										frame_ = 0;
										page_ = 5;
									}
									value3_++;
								} else {
									frame_ = 0;
									page_ = 6;
								}
							}
						} else if (page_ == 4) {
							frame_ = 0;
							// From page 4 the next entry goes to page 3 or 5. For ary2
							// [[0,a],[1,b]]: page 2 goes to 4 with value3_ 1, then to 3 with
							// value3_ 2, and the next confirm goes to 6.
							if (ary2.Size() > 0 && value3_ < ary2.Size()) {
								int[] bonus = (int[])ary2.ElementAt(value3_);
								if (bonus[0] == 1) {
									frame_ = 0;
									page_ = 3;
								} else if (bonus[0] == 2) {
									frame_ = 0;
									page_ = 5;
								}
								value3_++;
							} else {
								frame_ = 0;
								page_ = 6;
							}
						} else if (page_ == 3) {
							if (ary2.Size() > 0 && value3_ < ary2.Size()) {
								int[] bonus = (int[])ary2.ElementAt(value3_);
								if (bonus[0] == 2) {
									frame_ = 0;
									page_ = 5;
								}
								value3_++;
							} else {
								frame_ = 0;
								page_ = 6;
							}
						} else if (page_ == 5) {
							frame_ = 0;
							page_ = 6;
						}
						// Page 6 is checked after the branch, so the step that reaches it also
						// pays out and closes in the same tick.
						if (page_ == 6) {
							GuestData guestA = apdat_.guestData_[value1_];
							GuestData guestB = apdat_.guestData_[value2_];
							if (!apdat_.CheckAlreadyEvent(33)) {
								apdat_.ExecEvent(33, guestA.name_ + "\t" + guestB.name_, null);
							}
							// Both guests get the sum of GetGoodFriendBonusUpMoney over every
							// bonus entry, added once to each.
							int upMoney = 0;
							for (int i = 0; i < ary2.Size(); i++) {
								int[] bonus = (int[])ary2.ElementAt(i);
								upMoney += GuestData.GetGoodFriendBonusUpMoney(bonus[0], bonus[1]);
							}
							if (upMoney > 0) {
								guestA.AddPlayMoney(upMoney, 0);
								guestB.AddPlayMoney(upMoney, 0);
							}
							return Pop();
						}
					}
				} else if (type_ == TYPE_BEFRIEND5 || type_ == TYPE_BEFRIEND10) {
					// The first confirm skips to frame 40, and a second one closes.
					if (frame_ == 1) {
						apdat_.PlayJingle(8);
					}
					if (canvas_.CheckKeyPulse(1048576) || (Config.DEBUG_CMD && canvas_.CheckKeyState(64))) {
						if (frame_ < 40) {
							frame_ = 40;
						} else {
							return Pop();
						}
					}
				} else if (type_ == TYPE_GENERATION_BONUSUP) {
					// Two pages, each with its own skip to frame 40. The effect sound plays at
					// frame 41 of page 1.
					if (page_ == 1 && frame_ == 41) {
						apdat_.PlaySe(21);
					}
					if (canvas_.CheckKeyPulse(1048576) || (Config.DEBUG_CMD && canvas_.CheckKeyState(64))) {
						if (page_ == 0) {
							if (frame_ < 40) {
								frame_ = 40;
							} else {
								frame_ = 0;
								page_ = 1;
							}
						} else if (frame_ < 40) {
							frame_ = 40;
						} else {
							int generation = value1_;
							int eventIndex = value2_;
							// value2_ picks the row of GenerationData.EVENTOCCUR_DATA whose second
							// column is the payout. Every guest whose generation_ equals value1_
							// gets that amount.
							int bonusMoney = GenerationData.EVENTOCCUR_DATA[eventIndex][1];
							for (int i = 0; i < apdat_.guestData_.Length; i++) {
								GuestData guest = apdat_.guestData_[i];
								if (guest.generation_ == generation) {
									guest.AddPlayMoney(bonusMoney, 1);
								}
							}
							return Pop();
						}
					}
				} else if (type_ == TYPE_GENERATION_ALLINFO) {
					if (canvas_.CheckKeyRepeat(65536)) {
						page_ = (page_ + 1) % 2;
					}
					if (canvas_.CheckKeyRepeat(262144)) {
						page_ = (page_ + 1) % 2;
					}
					if (canvas_.CheckKeyPulse(1048576) || (Config.DEBUG_CMD && canvas_.CheckKeyState(64))) {
						Pop();
					}
				} else if (type_ == TYPE_CHANGE_MAINFORM) {
					// The game form becomes current on every tick this form is updated, with no
					// input needed.
					formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
				} else if (type_ == 110) {
					if (frame_ == 1) {
						apdat_.PlaySe(15);
					}
					if (canvas_.CheckKeyPulse(1048576) || apdat_.IsPushSoftLabel(3)) {
						// Confirm or back only closes after more than ten frames.
						if (frame_ > 10) {
							return Pop();
						}
					}
				}
			}
			// err_method records where the tick ended; this label marks a normal finish.
			err_method = "_update()_end";
			return true;
		}
	}
}
