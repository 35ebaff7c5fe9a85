/*
 * Exercises the guest screens: the paged guest lists, arrivals, guest info with its camera follow,
 * uniforms, firing and hiring clerks, and the befriend and generation bonuses. Each test opens
 * forms by number with field settings and reads guest state, User's event list and the form stack.
 * Message forms opened by a refusal are closed with "wait 11" and "ok" before the next command.
 */
using data;
using form;
using Xunit;

namespace tests
{
	public class GuestTests : GameTest
	{
		[Fact]
		public void GuestListsPageScrollAndClearNewMarks()
		{
			// The new mark on guest 4 is cleared by confirming a row in the list.
			App.guestData_[4].new_ = true;
			Run( "open 24", "left", "up" );
			// Left lands on page 3, and up lands on row 5 with the list scrolled by one row.
			Assert.Equal( new int[] { 3, 5, 1 }, new int[] { Top.page_, Top.select_, Top.scrollValue_ } );
			Run( "ok" );
			Assert.False( App.guestData_[4].new_ );
			// Three rights page form 23 from 1/4 to 4/4, drawing each page.
			string s = Run( "soft 3", "open 23", "draw", "right", "draw", "right", "draw", "right", "draw" );
			// タロウ's medals and kinds of UFO prizes, from the master data.
			foreach ( string t in new string[] { "お客一覧 1/4", "\"ﾊﾞﾄﾙｷｬﾗ\"", "\"ﾌﾟﾚｲ料金\"", "\"ﾗｯｸ\"", "\"メダル数\"", "\"景品獲得\"", "お客一覧 4/4", "number 120 139,94", "number 2 196,94" } )
			{
				Assert.Contains( t, s );
			}
			// Confirming opens form 80 for guest 3 on top of the list.
			Run( "ok" );
			Assert.Equal( "GameForm 23 80", Stack() );
			Assert.Same( App.guestData_[3], Top.guestData_ );
		}

		[Fact]
		public void ArrivalsAppearAndEnterTheTown()
		{
			Assert.Contains( "jingle 8", Run( "open 77", "ok" ) );
			Assert.Equal( "GameForm 77", Stack() );
			// After 38 frames, a confirm closes arrival form 77 and puts guest 7 in state 1.
			Run( "wait 38", "ok" );
			Assert.Equal( 1, App.guestData_[7].state_ );
			// ゴロウ walks in the shop: the camera follows him.
			Assert.Contains( "camera state 1", Run( "open 80 guestData_=7", "ok" ) );
			Assert.Same( App.guestData_[7], App.camera.subPlayer_.GetCharaData() );
			// Resetting state to 0 lets form 78 bring the guest in again.
			App.guestData_[7].state_ = 0;
			Run( "open 78", "hold ok 20", "ok" );
			Assert.Equal( "GameForm", Stack() );
			Assert.Equal( 1, App.guestData_[7].state_ );
		}

		[Fact]
		public void GuestInfoFollowsAGuestInTheShopOnly()
		{
			// Guest 9 gives event 20 instead of the camera follow that guest 3 gets below.
			Run( "open 80 guestData_=9", "ok" );
			Assert.Contains( 20, User.alreadyEvent_ );
			string s = Run( "wait 11", "ok", "soft 3", "open 80 guestData_=3", "ok" );
			Assert.Same( App.guestData_[3], App.camera.subPlayer_.GetCharaData() );
			Assert.Contains( "game form state 3", s );
			Assert.Contains( "camera state 1", s );
			Assert.Equal( "GameForm", Stack() );
			// With isConfirm_ set to 1, a single confirm closes the form.
			Run( "open 80 guestData_=7 isConfirm_=1", "ok" );
			Assert.Equal( "GameForm", Stack() );
			// タロウ's UFO prizes: the sweets and the figure.
			Run( "open 80 guestData_=3", "down", "ok" );
			Assert.Equal( new object[] { App.itemData_[1], App.itemData_[3] }, Items( Top.ary1 ) );
			Run( "soft 3", "down", "ok" );
			// The second row lists base game 0, and the third lists guests 4, 5 and 6.
			Assert.Equal( App.baseGameData_[0], Top.ary1.ElementAt( 0 ) );
			Run( "soft 3", "down", "ok" );
			Assert.Equal( new object[] { App.guestData_[4], App.guestData_[5], App.guestData_[6] }, new object[] { Top.ary1.ElementAt( 0 ), Top.ary1.ElementAt( 1 ), Top.ary1.ElementAt( 2 ) } );
			// Backing out and pressing up redraws all forms.
			Assert.Contains( "all forms redrawn", Run( "soft 3", "up" ) );
		}

		[Fact]
		public void UniformGoesToEveryClerkOnDuty()
		{
			// Character type 1 leaves guest 2 out, so only clerks 0 and 1 get uniform 2.
			App.guestData_[2].charaType_ = 1;
			Run( "open 85", "ok", "right", "right" );
			Assert.Equal( new int[] { 2, 2, 0 }, new int[] { App.guestData_[0].uniform_, App.guestData_[1].uniform_, App.guestData_[2].uniform_ } );
			Run( "down", "ok" );
			// Down and confirm open form 84 above 85 and 86.
			Assert.Equal( "GameForm 85 86 84", Stack() );
		}

		[Fact]
		public void FiringRefusesTheLastClerkAndTheHero()
		{
			// Guest 0 cannot be fired: soft key 53 records event 130.
			Run( "open 86 guestData_=0", "soft 53" );
			Assert.Contains( 130, User.alreadyEvent_ );
			// With one clerk fewer on the list, firing guest 1 is refused with event 83.
			User.clerkList_.RemoveElement( User.clerkList_.ElementAt( 1 ) );
			Run( "wait 11", "ok", "soft 3", "open 86 guestData_=1", "soft 53" );
			Assert.Contains( 83, User.alreadyEvent_ );
			Assert.Equal( "GameForm 86 110", Stack() );
		}

		[Fact]
		public void FiringAClerkSendsThemAway()
		{
			// Right then confirm declines the firing and keeps form 86 open.
			Run( "open 86 guestData_=1", "soft 53", "right", "ok" );
			Assert.Equal( "GameForm 86", Stack() );
			// Firing takes the clerk off the list, sets their state to 0, and starts human
			// character 1 on the form.
			Run( "soft 53", "ok", "wait 1" );
			Assert.Equal( 1, User.clerkList_.Size() );
			Assert.Equal( 0, App.guestData_[1].state_ );
			Assert.Equal( 1, Top.humanCharaIndex_ );
			Run( "wait 11", "ok", "wait 1" );
			Assert.Equal( "GameForm", Stack() );
		}

		[Fact]
		public void HiringAppearsTheClerkOrDeclinesTheRound()
		{
			// Form 87 hires ケン as the third clerk and opens form 95 for guest 2.
			string s = Run( "open 87", "ok", "ok", "wait 1" );
			Assert.Contains( "popup 15 \"ケン\"", s );
			Assert.Equal( 3, User.clerkList_.Size() );
			Assert.Equal( "GameForm 95", Stack() );
			Assert.Equal( 2, Top.getObjValue_ );
			// With guest 2 back in state 0, backing out of form 87 declines the round and closes
			// everything.
			App.guestData_[2].state_ = 0;
			Run( "ok", "ok", "wait 11", "ok", "open 87", "soft 3", "ok", "wait 1" );
			Assert.Equal( "GameForm", Stack() );
		}

		[Fact]
		public void BefriendPagesFollowTheSharedBonusesInOrder()
		{
			// アキラ and タロウ share the gender only.
			Run( "open 102 value1_=8 value2_=3", "wait 40", "ok", "ok", "ok", "ok" );
			Assert.Equal( 2, Top.page_ );
			int hearts = User.heart_;
			Run( "ok" );
			// That page pays 5 hearts and moves to page 3.
			Assert.Equal( hearts + 5, User.heart_ );
			Assert.Equal( 3, Top.page_ );
			Run( "ok" );
			Assert.Contains( 33, User.alreadyEvent_ );
			// The last page records event 33 and sets the good-friend play-money add to 10 on both
			// guests.
			Assert.Equal( 10, App.guestData_[8].playMoneyAdd_goodFriend_ );
			Assert.Equal( 10, App.guestData_[3].playMoneyAdd_goodFriend_ );
		}

		[Fact]
		public void GenerationBonusPaysEveryGuestOfTheGeneration()
		{
			Run( "open 105 value1_=1 value2_=3", "ok", "ok", "ok", "wait 40", "ok" );
			// Guests 3, 9 and 4 end with play money 40, 30 and 15.
			Assert.Equal( 40, App.guestData_[3].playMoney_ );
			Assert.Equal( 30, App.guestData_[9].playMoney_ );
			Assert.Equal( 15, App.guestData_[4].playMoney_ );
			Assert.Contains( "jingle 8", Run( "open 103", "ok", "ok" ) );
			Run( "open 106", "right", "ok" );
			Assert.Equal( "GameForm", Stack() );
		}
	}
}
