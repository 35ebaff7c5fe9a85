/*
 * Drives the game's forms with host commands through GameTest's Run, whose returned text holds
 * what the host printed, and then checks the form stack, money, hearts and which events landed in
 * alreadyEvent_. 'open N field=i' sets a form field to the i-th record of that field's type, key
 * names press keys for one frame, 'wait n' runs empty frames and 'soft n' presses a soft key. The
 * expected numbers come from the master data, so a change there changes them.
 */
using data;
using form;
using game;
using Xunit;

namespace tests
{
	public class ActivityTests : GameTest
	{
		// Invites the first two guests who can join through the participants' list of 45 or 73.
		private void InviteTwo()
		{
			// Leaves guests 3 and 4 as the first two entries of activityCapList_, as the first
			// test checks.
			Run( "ok", "ok", "down", "ok", "ok", "soft 3" );
		}

		[Fact]
		public void ActivityChoosesGamePaysAndGivesItsResult()
		{
			Run( "open 43 activityData_=0", "ok", "down", "ok" );
			Assert.Equal( App.baseGameData_[1].id_, User.GetVacanceGameData().baseGameDataId_ );
			Run( "down", "ok" );
			Assert.Equal( "GameForm 43 45", Stack() );
			InviteTwo();
			Assert.Equal( new object[] { App.guestData_[3], App.guestData_[4] }, new object[] { User.activityCapList_.ElementAt( 0 ), User.activityCapList_.ElementAt( 1 ) } );
			Run( "down", "ok" );
			// The four costs add up to 1400, so 30000 becomes 28600.
			Assert.Equal( 30000 - ( 1000 + 50 + 200 + 150 ), User.money_ );
			Assert.Equal( "GameForm 47", Stack() );
			Run( "ok" );
			Assert.Equal( "GameForm 40", Stack() );
			// Liking for the fighting game: タロウ 40, ハナコ 10.
			Assert.Equal( new int[] { 5 + 2, 10 }, new int[] { Top.value2_, Top.value3_ } );
			Run( "ok" );
			Assert.Equal( 7, User.popular_ );
			Assert.Equal( 10, User.activityMeter_[0] );
		}

		[Fact]
		public void ChecksBeforePayingRunInOrderAndTakeNothing()
		{
			Run( "open 43 activityData_=0", "down", "down", "ok" );
			// Kept before it closes, so its result_ can still be read once the stack is back to
			// GameForm.
			SubForm form = (SubForm)MyFormBase.formMan_.Forms[1];
			Assert.Contains( 93, User.alreadyEvent_ );
			User.activityCapList_.AddElement( App.guestData_[3] );
			// Each wait 11 runs eleven empty frames before the keys that close the message and try
			// again.
			Run( "wait 11", "ok", "ok" );
			Assert.Contains( 120, User.alreadyEvent_ );
			User.activityCapList_.AddElement( App.guestData_[4] );
			// Twenty-one short of the 1400 the first test pays, so the money check fires as event
			// 7 and nothing is taken.
			User.money_ = 1379;
			Run( "wait 11", "ok", "ok" );
			Assert.Contains( 7, User.alreadyEvent_ );
			Assert.Equal( 1379, User.money_ );
			Run( "wait 11", "ok", "down", "ok" );
			Assert.Equal( 1, form.result_ );
			Assert.Equal( "GameForm", Stack() );
		}

		[Fact]
		public void LeaveItToMeShufflesFromTheGuestsWhoCanJoin()
		{
			// Soft key 56 fills the list at once; only the first and the fourth guest are checked.
			Run( "open 43 activityData_=0", "soft 56" );
			Assert.Equal( 4, User.activityCapList_.Size() );
			foreach ( GuestData g in new GuestData[] { (GuestData)User.activityCapList_.ElementAt( 0 ), (GuestData)User.activityCapList_.ElementAt( 3 ) } )
			{
				Assert.True( g.state_ == 1 && g.charaType_ == 0 );
			}
		}

		[Fact]
		public void PlanChoosesAnAllowedActivityAndItsEffectFollows()
		{
			App.activityData_[2].state_ = 1;
			App.activityData_[3].state_ = 1;
			Run( "open 59" );
			// The camp (rank 1) and the beach (rank 3) are not yet allowed.
			Assert.Equal( 2, Top.ary1.Size() );
			Run( "down", "ok", "ok" );
			Assert.Equal( "GameForm 59 61", Stack() );
			// Run returns the logged lines, so the jingle and the popup can be searched; hearts
			// end 20 above the 100 the game-room test starts from.
			string s = Run( "ok", "ok" );
			Assert.Contains( "jingle 7", s );
			Assert.Contains( "popup 18 \"満足ﾎﾟｲﾝﾄ\t20\"", s );
			Assert.Equal( 120, User.heart_ );
		}

		[Fact]
		public void VacationOpensTheActivityAndBackAsksFirst()
		{
			Run( "open 62", "ok" );
			Assert.Equal( "GameForm 62 43", Stack() );
			Assert.Same( App.activityData_[0], Top.activityData_ );
			// A second back press on form 43 asks first with a DialogForm; 'right' then 'ok'
			// closes both it and form 43.
			Run( "soft 3", "soft 3" );
			Assert.Equal( "GameForm 62 DialogForm", Stack() );
			Run( "right", "ok", "wait 1" );
			Assert.Equal( "GameForm 62", Stack() );
			Run( "soft 3", "ok", "wait 1" );
			Assert.Equal( "GameForm", Stack() );
		}

		[Fact]
		public void GameRoomPaysHeartsAndRaisesTheParticipants()
		{
			// A fixed seed makes the participants' rises below reproducible.
			GameUtil.random_ = new System.Random( 3 );
			Run( "open 71", "ok" );
			Assert.Contains( 29, User.alreadyEvent_ );
			Run( "wait 11", "ok", "down", "ok" );
			Assert.Equal( 1, User.grData_[0] );
			Run( "down", "ok" );
			InviteTwo();
			int power = App.guestData_[3].param_[0];
			Run( "down", "ok" );
			// 100 - 17 leaves 83 hearts after paying.
			Assert.Equal( 100 - ( 10 + 7 ), User.heart_ );
			Assert.Equal( 1, User.grNum_ );
			Run( "ok" );
			Assert.Equal( "GameForm 71 76", Stack() );
			int[] rise = (int[])Top.ary2.ElementAt( 0 );
			Assert.Equal( new int[] { 3, 0 }, new int[] { rise[0], rise[1] } );
			Assert.Equal( power + rise[2], App.guestData_[3].param_[0] );
			Assert.Contains( "\"ｹﾞｰﾑ\"", Run( "draw" ) );
			Run( "ok" );
			Assert.Equal( "GameForm 71", Stack() );
		}

		[Fact]
		public void GameRoomChecksInOrderAndSwapsItsLastRows()
		{
			Run( "open 71", "down", "down", "ok" );
			Assert.Contains( 93, User.alreadyEvent_ );
			User.activityCapList_.AddElement( App.guestData_[3] );
			Run( "wait 11", "ok", "ok" );
			Assert.Contains( 120, User.alreadyEvent_ );
			User.activityCapList_.AddElement( App.guestData_[4] );
			Run( "wait 11", "ok", "ok" );
			Assert.Contains( 122, User.alreadyEvent_ );
			User.grData_[0] = 0;
			// Sixteen is one short of the 17 hearts paid in the test above, so event 8 fires and
			// nothing is taken.
			User.heart_ = 16;
			Run( "wait 11", "ok", "ok" );
			Assert.Contains( 8, User.alreadyEvent_ );
			Assert.Equal( 16, User.heart_ );
			Assert.Equal( 0, User.grNum_ );
			Run( "wait 11", "ok", "right" );
			// The 'right' just pressed moved the selection to row 3.
			SubForm form = Top;
			Assert.Equal( 3, form.select_ );
			Run( "left", "left", "ok" );
			Assert.Equal( 1, form.result_ );
			Assert.Equal( "GameForm", Stack() );
		}

		[Fact]
		public void ParticipantListsDrawEveryPageAndSmallerFontsInEnglish()
		{
			User.activityCapList_.AddElement( App.guestData_[9] );
			// Four draws cover the four pages; every heading must appear, and no Japanese text is
			// drawn at size 10.
			string s = Run( "open 45", "draw", "right", "draw", "right", "draw", "right", "draw" );
			foreach ( string t in new string[] { "\"好み\"", "\"費用\"", "\"ﾊﾞﾄﾙｷｬﾗ\"", "\"強さ\"", "\"仲良し\"", "\"1ﾌﾟﾚｲ料金\"", "\"ｹﾞｰﾑ\"", "\"ﾗｯｸ\"", "\"参加者を誘う\"", "\"おまかせ\"", "meter " } )
			{
				Assert.Contains( t, s );
			}
			Assert.DoesNotContain( "size 10", s );
			// The code is static, so it is set back at once to keep the other tests in Japanese.
			bririlin.unity.util.Language.code_ = "en-US";
			s = Run( "soft 3", "open 73", "right", "draw" );
			bririlin.unity.util.Language.code_ = "ja-JP";
			// The long name shrinks, the short ones keep the full size.
			Assert.Contains( "\"Christopher Alexander\" 48,95 colour 000000 size 8", s );
		}
	}
}
