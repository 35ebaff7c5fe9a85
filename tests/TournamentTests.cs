/*
 * Plays tournaments through the entrant list (34), the matches, the tally (39) and the bonus form
 * (42), and checks money, hearts, trophies, rating and totals. Strong fixes a guest's strength so
 * the outcome is set, and seeding GameUtil.random_ makes runs repeat. Play enters a row and
 * confirms each message until the tally is on top. The rating in User.tmTotalData_[5] starts at
 * 50: a win at gap 0 gives 55, and a loss gives 47.
 */
using data;
using form;
using game;
using Xunit;

namespace tests
{
	public class TournamentTests : GameTest
	{
		// The rows of 34's list: 店長, ミキ, タロウ, ハナコ, ジロウ, ...
		private const int TARO = 2;
		private const int JIRO = 4;

		/// <summary>
		/// id indexes guestData_, not the list row: row TARO is guest 3.
		/// </summary>
		private GuestData Strong( int id, int power )
		{
			GuestData g = App.guestData_[id];
			g.param_[0] = power;
			g.param_[1] = 0;
			g.gameLv_ = 0;
			return g;
		}

		// Enters the entrant of the row in the tournament's list and plays it to the end, through
		// the messages, until the game form has opened the tally.
		private string Play( int tm, int row )
		{
			string s = Run( "open 34 tmData_=" + tm );
			for ( int i = 0 ; i < row ; i++ )
			{
				s += Run( "down" );
			}
			s += Run( "ok", "hold ok 200" );
			// At most 12 rounds of 11 frames and a confirm. Top is checked again before each
			// confirm so the tally is never confirmed here.
			for ( int i = 0 ; i < 12 && Top.type_ != 39 ; i++ )
			{
				s += Run( "wait 11" );
				s += Top.type_ != 39 ? Run( "ok" ) : string.Empty;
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
			// Refused rows are drawn in 808080 and open rows in 000000; rows are 22 pixels apart,
			// so row 6 is at 93 + 4 × 22 = 181.
			Assert.Contains( "\"タロウ\" 48,93 colour 808080", draw );
			Assert.Contains( "\"ハナコ\" 48,115 colour 000000", draw );
			Assert.Contains( "\"アキラ\" 48,181 colour 808080", draw );
			Run( "ok" );
			Assert.Equal( "GameForm 34", Stack() );
			// Row 5 is accepted: it opens form 38, and the first player list holds 0, 1 and 6.
			Run( "up", "ok" );
			Assert.Equal( "GameForm 38", Stack() );
			Assert.Equal( new int[] { 0, 1, 6 }, (int[])User.playerList_[0].ElementAt( 0 ) );
		}

		[Fact]
		public void FirstWinPaysMoneyLaterWinsHearts()
		{
			// Seed 1 gives the same matches on every run.
			GameUtil.random_ = new System.Random( 1 );
			GuestData g = Strong( 3, 100000 );
			string s = Play( 0, TARO );
			Assert.Contains( "event 25 \"5\"", s );
			Assert.Contains( "event 201", s );
			Assert.Contains( "script \"guest 7\"", s );
			// The first win pays 3000 (30000 → 33000), brings guest 7 in by script, and raises the
			// rating from 50 to 55.
			Assert.Equal( 33000, User.money_ );
			Assert.Equal( 1, App.guestData_[7].state_ );
			Assert.Equal( 4, App.tmData_[0].trophy_ );
			Assert.Equal( new int[] { 1, 1, 1, 1, 0 }, App.tmData_[0].tm_ );
			Assert.Equal( 55, User.tmTotalData_[5] );
			Assert.Equal( 1, User.tmTotalData_[4] );
			Assert.Equal( 1, User.tmTotalData_[6] );
			Assert.Equal( 25, User.tm_[0] );
			Assert.Equal( 1, User.tm_[9] );
			int hearts = User.heart_;
			s = Play( 0, TARO );
			Assert.DoesNotContain( "event 201", s );
			Assert.Equal( 33000, User.money_ );
			// A second win pays no money but gives 10 hearts.
			Assert.Equal( hearts + 10, User.heart_ );
			Assert.Equal( 2, App.tmData_[0].tm_[2] );
		}

		[Fact]
		public void LossInTheFirstRoundGivesEvent22ThenEvent23()
		{
			GuestData g = Strong( 5, 0 );
			string s = Play( 0, JIRO );
			// Row JIRO is guest 5; with power 0 he loses in the first round, which drops the
			// rating from 50 to 47.
			Assert.Equal( 12, User.tm_[0] );
			Assert.Contains( "event 22", s );
			Assert.Contains( "event 202", s );
			Assert.Equal( 1, g.tmResult_[1] );
			Assert.Equal( 1, User.tmTotalData_[2] );
			Assert.Equal( 47, User.tmTotalData_[5] );
			Assert.Contains( "event 23", Play( 0, JIRO ) );
			Assert.Equal( 2, User.tmTotalData_[2] );
			Assert.Equal( 30000, User.money_ );
		}

		[Fact]
		public void OneMatchTournamentEndsAfterItsMatch()
		{
			GameUtil.random_ = new System.Random( 2 );
			Strong( 3, 100000 );
			string s = Play( 1, TARO );
			// Tournament 1 has a single match, pays 1000, and keeps one player list entry.
			Assert.Equal( 25, User.tm_[0] );
			Assert.Single( Items( User.playerList_[1] ) );
			Assert.Contains( "event 25", s );
			Assert.Equal( 31000, User.money_ );
		}

		[Fact]
		public void SoftLabelsLeaveOrOpenTheirScreens()
		{
			Run( "open 34 tmData_=0", "down", "down", "ok", "wait 3", "soft 37" );
			// Soft key 37 opens form 18 over form 38; soft key 17 then sets value1_ to 1.
			Assert.Equal( "GameForm 38 18", Stack() );
			Run( "ok", "soft 17" );
			Assert.Equal( 1, Top.value1_ );
			Run( "soft 3", "soft 3" );
			Assert.Equal( "GameForm", Stack() );
		}

		[Fact]
		public void TallyOpensOnTheGameFormAndPaysOnceOnTheLastPage()
		{
			GameUtil.random_ = new System.Random( 1 );
			GuestData g = Strong( 3, 100000 );
			Play( 0, TARO );
			Assert.Equal( "GameForm 39", Stack() );
			SubForm tally = Top;
			// Two rounds and the victory at level 50, and the best combo: five blows in a row.
			Assert.Equal( new int[] { 100, 50, 100 }, new int[] { tally.workI_[0], tally.workI_[1], tally.workI_[2] } );
			Assert.Same( App.itemData_[3], tally.itemData_ );
			int exp = g.battleExp_;
			int hearts = User.heart_;
			int items = App.itemData_[3].haveNum_;
			Run( "hold ok 40", "wait 300" );
			// The total is the three parts shown above: 100 + 50 + 100 = 250.
			Assert.Equal( 250, tally.workI_[7] );
			Run( "ok" );
			Assert.Equal( 0, User.tm_[9] );
			// Battle experience grows by a fifth of the total, 250 / 5 = 50, and hearts stay the
			// same.
			Assert.Equal( exp + 250 / 5, g.battleExp_ );
			Assert.Equal( hearts, User.heart_ );
			Assert.Equal( items + 1, App.itemData_[3].haveNum_ );
			// The first bonus is due after one win; the tally does not open again.
			Assert.Equal( "GameForm 42", Stack() );
			Run( "ok", "ok", "ok", "wait 1" );
			Assert.Equal( "GameForm", Stack() );
			// A lost tournament's tally has its own combo, no rounds and no item; it pays hearts.
			g.param_[0] = 0;
			Play( 0, TARO );
			tally = Top;
			// A loss's combo part is ten times the longest combo, below 50 here.
			Assert.Equal( TournamentManager.GetInstance().comboNumMax_ * 10, tally.workI_[1] );
			Assert.True( tally.workI_[1] < 50 );
			Assert.Equal( 0, tally.workI_[0] );
			Assert.Null( tally.itemData_ );
			Run( "hold ok 40", "wait 300", "ok" );
			// Hearts grow by 30 plus a twentieth of the total.
			Assert.Equal( hearts + 30 + tally.workI_[7] / 20, User.heart_ );
		}

		[Fact]
		public void BonusListScrollsOnlyPastFiveRows()
		{
			Run( "open 41", "down" );
			// One down moves the cursor without scrolling.
			Assert.Equal( 0, Top.scrollValue_ );
			Run( "ok" );
			Assert.Equal( "GameForm", Stack() );
		}

		[Fact]
		public void BonusPaysOnTheThirdConfirmAndOpensTheNextDue()
		{
			// Two wins before this one: after the tally both bonuses are due.
			User.tmTotalData_[1] = 2;
			Strong( 3, 100000 );
			Play( 0, TARO );
			Run( "hold ok 40", "wait 300", "ok" );
			Assert.Equal( "GameForm 42", Stack() );
			int hearts = User.heart_;
			int items = App.itemData_[3].haveNum_;
			// The first confirm starts bonus form 42 at frame 20 with sound 21, and the next jumps
			// it to frame 60.
			string s = Run( "ok", "wait 1" );
			Assert.Equal( 20, Top.frame_ );
			Assert.Contains( "se 21", s );
			Run( "ok" );
			Assert.Equal( 60, Top.frame_ );
			s = Run( "ok" );
			// The third confirm pays 30 hearts, marks bonus 0 state 2, and shows bonus 1 next.
			Assert.Contains( "popup 9 \"30\"", s );
			Assert.Equal( hearts + 30, User.heart_ );
			Assert.Equal( 2, App.tmBonusData_[0].state_ );
			Assert.Same( App.tmBonusData_[1], Top.tmBonusData_ );
			s = Run( "ok", "ok", "ok" );
			// Bonus 1 pays two of item 3 and closes the last form.
			Assert.Contains( "popup 21 \"限定フィギュア\t2\"", s );
			Assert.Equal( items + 2, App.itemData_[3].haveNum_ );
			Assert.Equal( "GameForm", Stack() );
		}

		/// <summary>
		/// Result 2 is a win and 0 a loss; the gap is added to the rating of 50. At 30 or more
		/// either way the change is larger: a win at −30 gets +15 but at −29 only +5, and a loss at
		/// 30 gets −7 but at 29 only −3.
		/// </summary>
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
			Strong( 3, result == 2 ? 100000 : 0 );
			Play( 0, TARO );
			Assert.Equal( 50 + gap + change, User.tmTotalData_[5] );
		}
	}
}
