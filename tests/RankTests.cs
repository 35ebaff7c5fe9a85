/*
 * Checks the rank screens: the challenge (64, 66, 67) that raises a game's cost, and rank-up form
 * 69 with its terms, events and unlocked activities. RankUpTerm.rankUpTerm_ch is read after form
 * 69 opens, to see which of the four terms are met at a rank. User.nowRank_ and money are set
 * directly so that each term can be tried.
 */
using data;
using Xunit;

namespace tests
{
	public class RankTests : GameTest
	{
		[Fact]
		public void ChallengeWithThreeGuestsRaisesTheGamesCost()
		{
			// After an activity of four, every guest who has appeared is still listed.
			Run( "open 43 activityData_=0", "soft 56", "down", "down", "ok", "ok", "ok" );
			Assert.Equal( 4, User.activityCapList_.Size() );
			// Two confirms open guest choice 66, which lists six guests.
			Run( "open 64", "ok", "ok" );
			Assert.Equal( "GameForm 64 66", Stack() );
			Assert.Equal( 6, Top.ary1.Size() );
			// One guest twice does not count.
			Run( "ok", "ok", "down", "ok" );
			Assert.Equal( "GameForm 64 66", Stack() );
			Run( "down", "ok" );
			Assert.Equal( "GameForm 64 67", Stack() );
			// タロウ 160 + 50, ハナコ 140 + 20, ジロウ 50: rank 4.
			Run( "ok" );
			// The three guests sum to 420, shown as rank 4; sound 21 plays 41 frames later.
			Assert.Equal( 4, Top.value1_ );
			Assert.Contains( "se 21", Run( "wait 41" ) );
			Run( "ok" );
			// The confirm raises base game 0's parameter 3 from 20 by the rank-4 entry of
			// RANKUP_ADDPRICE.
			Assert.Equal( 20 + HscData.RANKUP_ADDPRICE[4], App.baseGameData_[0].param_[3] );
			Assert.Equal( "GameForm 64", Stack() );
		}

		[Fact]
		public void RankUpAsksAllTermsAndUnlocksItsActivities()
		{
			// With no money the rank-up is refused with event 45; with the money back, event 46 is
			// next.
			User.money_ = 0;
			Run( "open 69", "ok" );
			Assert.Contains( 45, User.alreadyEvent_ );
			User.money_ = 30000;
			Run( "wait 11", "ok", "soft 3", "open 69", "ok" );
			Assert.Contains( 46, User.alreadyEvent_ );
			User.popular_ = 10;
			// Sets flag 1 and flag 131072; after the rank-up eventFlg_ holds 1 alone, so 131072
			// has been cleared.
			User.OnEventFlg( 131072 | 1 );
			string s = Run( "wait 11", "ok", "soft 3", "open 69", "ok" );
			Assert.Equal( 1, User.nowRank_ );
			Assert.Contains( "popup 5 \"合宿\"", s );
			// Reaching rank 1 unlocks activity 2, but not activity 3.
			Assert.Equal( 1, App.activityData_[2].state_ );
			Assert.Equal( 0, App.activityData_[3].state_ );
			Assert.Contains( "event 47", s );
			Assert.Contains( "event 49 \"ゲームセンター\t1\"", s );
			Assert.Equal( 1, User.eventFlg_ );
			Assert.Equal( "GameForm 70", Stack() );
			// Form 70 plays jingle 7 after 50 frames on page 0, and its pages end with message
			// form 110.
			Assert.Contains( "jingle 7", Run( "wait 50" ) );
			Assert.Equal( 1, Top.page_ );
			Run( "wait 60", "ok" );
			Assert.Equal( 2, Top.page_ );
			Run( "wait 30", "ok" );
			Assert.Equal( "GameForm 110", Stack() );
		}

		[Fact]
		public void TermRowsOpenTheirEvents()
		{
			User.nowRank_ = 2;
			// Row 1 is money (kind 0), row 4 developments (kind 9).
			Run( "open 69", "down", "ok", "wait 11", "ok", "up", "up", "ok" );
			Assert.Contains( 54, User.alreadyEvent_ );
			Assert.Contains( 157, User.alreadyEvent_ );
			Assert.Equal( 2, User.nowRank_ );
		}

		[Fact]
		public void TermKindsAreCheckedAgainstTheShop()
		{
			// Rank 1: money, guests and machines met, no tournament won yet.
			User.nowRank_ = 1;
			Run( "open 69", "soft 3" );
			// Each flag is one term of the current rank, read after form 69 has checked them.
			Assert.Equal( new bool[] { true, true, true, false }, RankUpTerm.rankUpTerm_ch );
			// Rank 4: money, clerks, tournament wins, popularity; a third clerk hired.
			User.nowRank_ = 4;
			Run( "open 69", "soft 3" );
			Assert.Equal( new bool[] { false, false, false, false }, RankUpTerm.rankUpTerm_ch );
			// Hiring ケン as in the hiring test meets only term 1, the clerks.
			Run( "open 87", "ok", "ok", "wait 1", "ok", "ok", "wait 11", "ok", "open 69", "soft 3" );
			Assert.Equal( new bool[] { false, true, false, false }, RankUpTerm.rankUpTerm_ch );
		}

	}
}
