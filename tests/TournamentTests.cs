using data;
using form;
using game;
using Xunit;

namespace tests
{
	public class TournamentTests : GameTest
	{
		private GuestData Strong( int id, int power )
		{
			GuestData g = App.guestData_[id];
			g.param_[0] = power;
			g.param_[1] = 0;
			g.gameLv_ = 0;
			return g;
		}

		// Plays a tournament from the match screen to its end, through the message forms.
		private string Play( int tm, GuestData guest )
		{
			User.StartTm( App.tmData_[tm], guest );
			string s = Run( "open 38", "hold ok 200" );
			for ( int i = 0 ; i < 12 && Stack() != "GameForm" ; i++ )
			{
				s += Run( "wait 11", "ok" );
			}
			return s;
		}

		[Fact]
		public void EntrantListStartsWithAnEntryAbleGuestOnly()
		{
			Run( "open 34 tmData_=2" );
			Assert.DoesNotContain( App.guestData_[7], Items( Top.ary1 ) );
			// タロウ is too strong for the district's rank, アキラ rests from tournaments.
			Run( "down", "down", "ok" );
			Assert.Equal( "GameForm 34", Stack() );
			string draw = Run( "down", "down", "down", "down", "draw" );
			Assert.Contains( "出場者の選択 1/3", draw );
			Assert.Contains( "\"タロウ\" 48,93 colour 808080", draw );
			Assert.Contains( "\"ハナコ\" 48,115 colour 000000", draw );
			Assert.Contains( "\"アキラ\" 48,181 colour 808080", draw );
			Run( "ok" );
			Assert.Equal( "GameForm 34", Stack() );
			Run( "up", "ok" );
			Assert.Equal( "GameForm 38", Stack() );
			Assert.Equal( new[] { 0, 1, 6 }, (int[])User.playerList_[0].ElementAt( 0 ) );
		}

		[Fact]
		public void FirstWinPaysMoneyLaterWinsHearts()
		{
			GameUtil.random_ = new System.Random( 1 );
			GuestData g = Strong( 3, 100000 );
			string s = Play( 0, g );
			Assert.Contains( "event 25 \"5\"", s );
			Assert.Contains( "event 201", s );
			Assert.Contains( "script \"guest 7\"", s );
			Assert.Equal( 33000, User.money_ );
			Assert.Equal( 1, App.guestData_[7].state_ );
			Assert.Equal( 4, App.tmData_[0].trophy_ );
			Assert.Equal( new[] { 1, 1, 1, 1, 0 }, App.tmData_[0].tm_ );
			Assert.Equal( 55, User.tmTotalData_[5] );
			Assert.Equal( 1, User.tmTotalData_[4] );
			Assert.Equal( 1, User.tmTotalData_[6] );
			Assert.Equal( 25, User.tm_[0] );
			Assert.Equal( 1, User.tm_[9] );
			int hearts = User.heart_;
			s = Play( 0, g );
			Assert.DoesNotContain( "event 201", s );
			Assert.Equal( 33000, User.money_ );
			Assert.Equal( hearts + 10, User.heart_ );
			Assert.Equal( 2, App.tmData_[0].tm_[2] );
		}

		[Fact]
		public void LossInTheFirstRoundGivesEvent22ThenEvent23()
		{
			GuestData g = Strong( 5, 0 );
			g.tmResult_[0] = 0;
			string s = Play( 0, g );
			Assert.Equal( 12, User.tm_[0] );
			Assert.Contains( "event 22", s );
			Assert.Contains( "event 202", s );
			Assert.Equal( 1, g.tmResult_[1] );
			Assert.Equal( 1, User.tmTotalData_[2] );
			Assert.Equal( 47, User.tmTotalData_[5] );
			Assert.Contains( "event 23", Play( 0, g ) );
			Assert.Equal( 2, User.tmTotalData_[2] );
			Assert.Equal( 30000, User.money_ );
		}

		[Fact]
		public void OneMatchTournamentEndsAfterItsMatch()
		{
			GameUtil.random_ = new System.Random( 2 );
			string s = Play( 1, Strong( 3, 100000 ) );
			Assert.Equal( 25, User.tm_[0] );
			Assert.Single( Items( User.playerList_[1] ) );
			Assert.Contains( "event 25", s );
			Assert.Equal( 31000, User.money_ );
		}

		[Fact]
		public void SoftLabelsLeaveOrOpenTheirScreens()
		{
			User.StartTm( App.tmData_[0], App.guestData_[3] );
			Run( "open 38", "wait 3", "soft 37" );
			Assert.Equal( "GameForm 38 18", Stack() );
			Run( "ok", "soft 17" );
			Assert.Equal( 1, Top.value1_ );
			Run( "soft 3", "soft 3" );
			Assert.Equal( "GameForm", Stack() );
		}

		[Fact]
		public void TallyCountsTheTournamentAndPaysOnTheLastPage()
		{
			GameUtil.random_ = new System.Random( 1 );
			GuestData g = Strong( 3, 100000 );
			Play( 2, g );
			int exp = g.battleExp_;
			Run( "open 39" );
			SubForm tally = Top;
			int combo = TournamentManager.GetInstance().comboNumMax_;
			Assert.Equal( new[] { 300, combo * 10, 300 }, tally.workI_[0..3] );
			Assert.Equal( App.itemData_[1], tally.itemData_ );
			Run( "hold ok 40" );
			Assert.True( tally.page_ >= 4 );
			Run( "wait 300" );
			Assert.Equal( 600 + combo * 10, tally.workI_[7] );
			int hearts = User.heart_;
			Run( "ok" );
			Assert.Equal( 0, User.tm_[9] );
			Assert.Equal( 0, TournamentManager.GetInstance().comboNumMax_ );
			Assert.Equal( exp + ( 600 + combo * 10 ) / 5, g.battleExp_ );
			Assert.Equal( hearts, User.heart_ );
			Assert.Equal( 1, App.itemData_[1].haveNum_ );
			// The first bonus is due after one win.
			Assert.Equal( "GameForm 42", Stack() );
		}

		[Fact]
		public void BonusListScrollsOnlyPastFiveRows()
		{
			Run( "open 41", "down" );
			Assert.Equal( 0, Top.scrollValue_ );
			Run( "ok" );
			Assert.Equal( "GameForm", Stack() );
		}

		[Fact]
		public void BonusPaysOnTheThirdConfirmAndOpensTheNextDue()
		{
			User.tmTotalData_[1] = 3;
			TMBonusData.ChTMBonus();
			MyFormBase.formMan_.Flush();
			string s = Run( "ok", "wait 1" );
			Assert.Equal( 20, Top.frame_ );
			Assert.Contains( "se 21", s );
			Run( "ok" );
			Assert.Equal( 60, Top.frame_ );
			s = Run( "ok" );
			Assert.Contains( "popup 9 \"30\"", s );
			Assert.Equal( 130, User.heart_ );
			Assert.Equal( 2, App.tmBonusData_[0].state_ );
			Assert.Same( App.tmBonusData_[1], Top.tmBonusData_ );
			s = Run( "ok", "ok", "ok" );
			Assert.Contains( "popup 21 \"限定フィギュア\t2\"", s );
			Assert.Equal( 2, App.itemData_[3].haveNum_ );
			Assert.Equal( "GameForm", Stack() );
		}

		[Theory]
		[InlineData( 2, -150, 25 )]
		[InlineData( 2, -30, 15 )]
		[InlineData( 2, -29, 5 )]
		[InlineData( 0, 100, -15 )]
		[InlineData( 0, 30, -7 )]
		[InlineData( 0, 29, -3 )]
		public void RatingChangesByTheLevelGap( int result, int gap, int change )
		{
			GameUtil.random_ = new System.Random( 1 );
			User.tmTotalData_[5] = 50 + gap;
			Play( 0, Strong( 3, result == 2 ? 100000 : 0 ) );
			Assert.Equal( 50 + gap + change, User.tmTotalData_[5] );
		}

		[Fact]
		public void StreaksFollowTheWinAndResetOnItsOpposite()
		{
			GameUtil.random_ = new System.Random( 1 );
			GuestData g = Strong( 3, 100000 );
			User.tmTotalData_[2] = 4;
			Play( 0, g );
			Assert.Equal( 0, User.tmTotalData_[2] );
			Assert.Equal( 1, App.tmData_[0].tm_[2] );
			g.param_[0] = 0;
			Play( 0, g );
			Assert.Equal( 1, User.tmTotalData_[2] );
			Assert.Equal( 0, App.tmData_[0].tm_[2] );
			Assert.Equal( new[] { 1, 1 }, g.tmResult_ );
		}
	}
}
