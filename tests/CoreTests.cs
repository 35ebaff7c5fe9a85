/*
 * Drives a fresh game through typed input and checks shop trading, reward forms, the message form
 * and the new-game setup against the shared game data. Each class inherits GameTest, whose field
 * initializer starts a new game for every test instance; Run then feeds commands in order, and
 * assertions read App, User, the top form and the form stack. State carries across Run calls
 * inside one test, so the order of commands decides which form gets each key and which screen is
 * on top.
 */
using data;
using form;
using surface;
using Xunit;

namespace tests
{
	public class ShopTests : GameTest
	{
		/// <summary>
		/// Buys three of item 1 at 50 each, then sells two of item 0 at 50 each. Money goes 30000 →
		/// 29850 → 29950, and item 0 falls from 5 to 3.
		/// </summary>
		[Fact]
		public void BuyAndSellChangeMoneyAndStockByPriceTimesCount()
		{
			// The help counter runs: the first confirm only resets the help text.
			Run( "open 91", "ok" );
			Assert.Contains( "買えます", Top.helpMsg_ );
			// Moving the cursor and confirming replaces the opening help text with the prompt to
			// choose an item.
			Run( "down", "ok" );
			Assert.Equal( "買う商品を選んでください", Top.helpMsg_ );
			// The first confirm picks the item, the two rights raise the count, and the last
			// confirm pays 3 × 50.
			Run( "ok", "right", "right", "ok" );
			Assert.Equal( 30000 - 3 * 50, User.money_ );
			Assert.Equal( 3, App.itemData_[1].haveNum_ );
			Run( "soft 3", "down", "ok", "ok", "ok", "right", "ok" );
			Assert.Equal( 30000 - 150 + 2 * 50, User.money_ );
			Assert.Equal( 3, App.itemData_[0].haveNum_ );
			// Substring(9) drops the leading "GameForm " so that only the sub-form types remain:
			// 91 with 92 on it.
			Assert.Equal( "91 92", Stack().Substring( 9 ) );
		}

		[Fact]
		public void RefusalsTradeNothing()
		{
			// A count of zero before the purchase makes the single purchase show as exactly 1
			// afterwards.
			App.itemData_[2].haveNum_ = 0;
			Run( "open 92 value1_=0", "ok", "down", "down", "ok" );
			// A flag-4 item is bought once, without the quantity screen.
			Assert.Equal( "GameForm 92", Stack() );
			Assert.Equal( 1, App.itemData_[2].haveNum_ );
			// The one-time purchase took 5000 from the starting 30000.
			Assert.Equal( 25000, User.money_ );
			Run( "ok" );
			// Confirming the same item again refuses the trade and records event 147.
			Assert.Contains( 147, User.alreadyEvent_ );
			// "wait 11" then "ok" closes the event message before the next row is tried; item 4's
			// count of 999 is left unchanged.
			Run( "wait 11", "ok", "down", "down", "ok" );
			Assert.Equal( 999, App.itemData_[4].haveNum_ );
			// With only 40 money, buying the top row is refused with event 7 and no money leaves.
			User.money_ = 40;
			Run( "wait 11", "ok", "up", "up", "up", "up", "ok" );
			Assert.Contains( 7, User.alreadyEvent_ );
			Assert.Equal( 40, User.money_ );
			Run( "wait 11", "ok", "soft 3", "open 92 value1_=1", "ok", "down", "ok" );
			Assert.Contains( 12, User.alreadyEvent_ );
			// A quantity of 0 closes with no trade.
			Run( "wait 11", "ok", "up", "ok", "left", "ok" );
			Assert.Equal( "GameForm 92", Stack() );
			Assert.Equal( 5, App.itemData_[0].haveNum_ );
			Assert.Equal( 40, User.money_ );
		}

		[Fact]
		public void BackMarksSeenAndSoftLabelFollowsTheItem()
		{
			App.itemData_[1].new_ = true;
			// One frame lets the form refresh its soft label for the selected row before it is
			// read.
			Run( "open 92 value1_=0", "wait 1" );
			Assert.Equal( "自動入荷", Top.GetLeftSoftLabel() );
			// Soft key 54 turns on auto-stock only while the label is shown; on item 1 the label
			// is empty and the key leaves the flag false.
			Run( "soft 54" );
			Assert.True( App.itemData_[0].isAutoStock_ );
			Run( "down", "wait 1" );
			Assert.Equal( string.Empty, Top.GetLeftSoftLabel() );
			Run( "soft 54" );
			Assert.False( App.itemData_[1].isAutoStock_ );
			// Leaving the shop marks the item as seen and clears its new mark.
			Run( "soft 3" );
			Assert.True( App.itemData_[1].isShopSee_ );
			Assert.False( App.itemData_[1].new_ );
		}

		[Fact]
		public void ItemListTogglesAutoStockAndRefreshesNewMarks()
		{
			App.itemData_[0].new_ = true;
			Run( "open 26", "soft 54" );
			Assert.True( App.itemData_[0].isAutoStock_ );
			Run( "soft 3" );
			Assert.False( App.itemData_[0].new_ );
			// In form 25 one right reaches page 1, and a confirm there closes the form.
			Run( "open 25", "right" );
			Assert.Equal( 1, Top.page_ );
			Run( "ok" );
			Assert.Equal( "GameForm", Stack() );
		}
	}

	public class RewardTests : GameTest
	{
		[Fact]
		public void GetObjGrantsOnTheSecondConfirm()
		{
			// The first confirm only starts the form's frame count (40); nothing is granted yet,
			// so money is still 30000.
			Run( "open 95 getObjType_=0 getObjValue_=500", "ok" );
			Assert.Equal( 40, Top.frame_ );
			Assert.Equal( 30000, User.money_ );
			// Types 0, 1 and 2 grant money 500, guest 7 and clerk 2, each on its second confirm.
			Run( "ok", "open 96 getObjType_=1 getObjValue_=7", "ok", "ok", "open 95 getObjType_=2 getObjValue_=2", "ok", "ok" );
			Assert.Equal( 30500, User.money_ );
			Assert.True( App.guestData_[7].state_ == 1 && App.guestData_[7].new_ );
			// The clerk and the guest enter the town.
			Assert.Equal( 1, App.guestData_[2].state_ );
			Assert.Equal( 3, User.clerkList_.Size() );
			Assert.Equal( 7, User.guestList_.Size() );
			// The new shop lacks the puzzle game (base game 5).
			string s = Run( "open 95 getObjType_=3 getObjValue_=5", "ok", "ok", "open 95 getObjType_=4 getObjValue_=3", "ok", "ok" );
			// Type 4 adds one of item 3 and reports it by name in popup 0.
			Assert.Equal( 1, App.itemData_[3].haveNum_ );
			Assert.Contains( "popup 0 \"限定フィギュア\"", s );
			Run( "open 44" );
			Assert.Equal( 6, Top.ary1.Size() );
			Run( "soft 3" );
			// Type 12 opens special corner 1 and leaves form 32 open; right and confirm close it.
			Run( "open 95 getObjType_=12 getObjValue_=1", "ok", "ok" );
			Assert.Equal( 1, App.spCornerData_[1].state_ );
			Assert.Equal( "GameForm 32", Stack() );
			Run( "right", "ok" );
			Assert.Equal( "GameForm", Stack() );
		}

		[Fact]
		public void AwardFormsGrantTheirKinds()
		{
			// Records base game 0's count so that the grant from form 97 can be checked as exactly
			// one more.
			GameData game = BaseGameData.GetGame( 0 );
			int num = game.num_;
			// Each form gets two confirms. Together they add game 0, three of item 1, 12 hearts, 7
			// development points, activity 2 and two event flags. Form 111 with type 0 and 999
			// only plays jingle 7, so money stays 30000.
			string s = Run( "open 97 getObjType_=3 getObjValue_=0", "ok", "ok",
				"open 108 getObjType_=4 getObjValue_=1 getObjValue2_=3", "ok", "ok",
				"open 99 getObjType_=8 getObjValue_=12", "ok", "ok",
				"open 100 getObjType_=9 getObjValue_=7", "ok", "ok",
				"open 109 getObjType_=10 getObjValue_=2", "ok", "ok",
				"open 98 getObjType_=6", "ok", "ok",
				"open 111 getObjType_=0 getObjValue_=999", "ok", "ok" );
			Assert.Equal( num + 1, game.num_ );
			Assert.Equal( 3, App.itemData_[1].haveNum_ );
			Assert.Equal( 112, User.heart_ );
			Assert.Equal( 7, User.develPoint_ );
			Assert.Equal( 1, App.activityData_[2].state_ );
			// 32768 | 65536 = 98304: form 98 sets both bits and no others.
			Assert.Equal( 32768 | 65536, User.eventFlg_ );
			Assert.Equal( 30000, User.money_ );
			foreach ( string p in new string[] { "popup 11", "popup 21 \"お菓子\t3\"", "popup 9 \"12\"", "popup 10 \"7\"", "popup 5 \"合宿\"", "popup 24", "jingle 7" } )
			{
				Assert.Contains( p, s );
			}
		}

		[Fact]
		public void GetObjWinGrantsOnItsFirstUpdate()
		{
			// Form 101 needs no confirm: one frame grants popularity 4 and closes it.
			Run( "open 101 getObjType_=7 getObjValue_=4", "wait 1" );
			Assert.Equal( 4, User.popular_ );
			Assert.Equal( "GameForm", Stack() );
		}
	}

	public class FormTests : GameTest
	{
		[Fact]
		public void MessageFormPlaysItsSoundAndClosesAfterTenFrames()
		{
			string s = Run( "open 110", "ok" );
			Assert.Contains( "se 15", s );
			// Eight frames after the sound are too few, so the confirm is ignored; soft key 3
			// still closes the form.
			Run( "wait 8", "ok" );
			Assert.Equal( "GameForm 110", Stack() );
			Run( "soft 3" );
			Assert.Equal( "GameForm", Stack() );
		}
	}

	public class NewGameTests : GameTest
	{
		[Fact]
		public void NamesFaceAndCharaThenTheStartRowCloses()
		{
			GuestData hero = GuestData.GetHeroData( 0 );
			// Counts the touch effects first, so the two added by the setup rows can be checked.
			int effects = GameView.GetInstance().effects_.Count;
			Run( "open 94", "ok", "text 新しいお店の名前です", "down", "ok", "text 新店長", "down", "right", "down", "left" );
			// The typed name has ten characters but only seven are kept.
			Assert.Equal( "新しいお店の名", App.frmTitle_.newGameName_ );
			Assert.Equal( "新店長", hero.name_ );
			// The right, down and left moves set gender 1, face image 0 and face index 1.
			Assert.Equal( new int[] { 1, 0, 1 }, new int[] { hero.gender_, hero.faceImg_, hero.faceIndex_ } );
			Assert.Equal( App.actChara_[3].id_, hero.tmUseChara_ );
			Assert.Equal( effects + 2, GameView.GetInstance().effects_.Count );
			// The start row moves to page 1; after nine frames a confirm leaves form 94 open, and
			// the next confirm closes it.
			Run( "down", "ok" );
			Assert.Equal( 1, Top.page_ );
			Run( "wait 9", "ok" );
			Assert.Equal( "GameForm 94", Stack() );
			Run( "ok" );
			Assert.Equal( "GameForm", Stack() );
			// The typed name is the shop's: the town's rank-up names it.
			User.popular_ = 10;
			// Popularity 10 lets rank-up form 69 go through, and its event 49 carries the new shop
			// name.
			Assert.Contains( "event 49 \"新しいお店の名\t1\"", Run( "open 69", "ok" ) );
		}

		[Fact]
		public void PageOneClosesByItselfAndBackClosesWithResultZero()
		{
			Run( "open 94", "up", "ok" );
			// Keeps the form itself, since Top changes once the form closes.
			SubForm form = Top;
			Run( "wait 60" );
			// After 60 frames on page 1, the form has closed by itself with result 1.
			Assert.Equal( 1, form.result_ );
			// Backing out keeps the shop's name.
			Run( "open 94", "ok", "text 別の店", "soft 3" );
			Assert.Equal( "GameForm", Stack() );
			Assert.Equal( "ゲームセンター", App.save_.strs[0] );
		}
	}
}
