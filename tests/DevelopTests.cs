/*
 * Walks the game-development flow: planning with form 48, the development run, the gauge form 52,
 * the result that adds parameters and registers the game, the naming form 56, and the trial form
 * 58. Plan sets up the owned concepts and the planning choices that most tests start from. The
 * development's additions are checked against the parameters of the developer and concepts chosen
 * in Plan.
 */
using data;
using form;
using Xunit;

namespace tests
{
	public class DevelopTests : GameTest
	{
		// Owns items 0 and 1, then plans: genre 1, developer ミキ, both as concepts.
		private void Plan()
		{
			// Development refuses fewer than two concepts (see the refusal test), so a second
			// owned item is needed for a valid plan.
			App.itemData_[1].haveNum_ = 1;
			Run( "open 48", "ok", "down", "ok", "down", "ok", "down", "ok", "down", "ok", "ok", "ok", "ok" );
		}

		[Fact]
		public void PlanChoosesDeveloperGenreAndConceptsUpToTheCapacity()
		{
			Plan();
			// The chosen genre becomes the base game of the game under development, and both owned
			// items are kept as concepts.
			Assert.Equal( 1, User.develGame_.baseGameDataId_ );
			Assert.Equal( 1, User.develParam_[0] );
			Assert.Equal( 2, User.develBtmItemList_.Size() );
			Run( "ok" );
			Assert.Contains( 18, User.alreadyEvent_ );
			// After the event message, down and confirm start development: base game 1's
			// development count becomes 1, and form 53 opens.
			Run( "wait 11", "ok", "down", "ok" );
			Assert.Equal( 1, App.baseGameData_[1].develNum_ );
			Assert.Equal( "GameForm 53", Stack() );
			// After 160 frames with confirm held, the form's devel_ pair reads 4 and 60.
			Run( "hold ok 160" );
			Assert.Equal( new int[] { 4, 60 }, Top.devel_ );
			Run( "ok" );
			Assert.Equal( "GameForm 57", Stack() );
		}

		[Fact]
		public void DevelopRefusesTooHighACostAndFewerThanTwoConcepts()
		{
			App.itemData_[2].haveNum_ = 1;
			// Item 2 as the first concept costs too much, which records event 96.
			Run( "open 48", "up", "ok" );
			Assert.Contains( 96, User.alreadyEvent_ );
			// One concept alone gives event 100; no development starts, and the message form 110
			// stays over form 48.
			Run( "wait 11", "ok", "up", "ok", "down", "ok", "down", "ok" );
			Assert.Contains( 100, User.alreadyEvent_ );
			Assert.Equal( 0, App.baseGameData_[0].develNum_ );
			Assert.Equal( "GameForm 48 110", Stack() );
		}

		[Fact]
		public void ResultAppliesTheAdditionsOnceThenBuildsTheGame()
		{
			Plan();
			Run( "down", "ok", "wait 310", "ok" );
			GameData game = User.develGame_;
			// Copies are taken because the additions are applied to these same arrays later.
			int[] param = (int[])game.param_.Clone();
			int[] add = (int[])User.ary_develAdd_.Clone();
			// ミキ: 20 20 40 30 over 5, two concepts; the plush (id 0, 100) and the sweets (id 1, 50).
			Assert.Equal( new int[] { 8, 8, 12, 10, 2, 1, 0, 0, 0, 0, 0, 5 }, add );
			// The first seven confirms go through result pages without changing the parameters;
			// the eighth applies them.
			Run( "ok", "ok", "ok", "ok", "ok", "ok", "ok" );
			Assert.Equal( param, game.param_ );
			Run( "ok" );
			// Additions 2 and 3 (12 and 10) land on parameters 1 and 2. Additions 4 and 5 become
			// generation popularity, and the last slot, 5, becomes gender popularity.
			Assert.Equal( new int[] { param[0] + 8, param[1] + 12, param[2] + 10, param[3] + 8 }, game.param_ );
			Assert.Equal( new int[] { 2, 1, 0, 0, 0, 0 }, game.generationPopular_ );
			Assert.Equal( new int[] { 0, 5 }, game.genderPopular_ );
			// Paging right and back does not apply the additions a second time.
			Run( "right", "left" );
			Assert.Equal( param[0] + 8, game.param_[0] );
			// The final confirm registers the game with a count of 1, clears develGame_, and opens
			// award form 111.
			Run( "ok" );
			Assert.Contains( game, Items( User.gameDataList_ ) );
			Assert.True( game.IsDevelopGameData() && game.num_ == 1 );
			Assert.Null( User.develGame_ );
			Assert.Equal( "GameForm 111", Stack() );
			Assert.Contains( "jingle 7", Run( "ok", "ok" ) );
			Assert.Equal( "GameForm 56", Stack() );
			// An empty typed name leaves the game named 格闘ゲーム.
			Run( "down", "ok", "text ", "up", "ok" );
			Assert.Equal( "格闘ゲーム", game.name_ );
			// Reopening form 56 on game 5 renames it to 新作 and records event 142.
			Run( "wait 11", "ok", "open 56 gameData_=5", "down", "ok", "text 新作", "soft 3" );
			Assert.Equal( "新作", game.name_ );
			Assert.Contains( 142, User.alreadyEvent_ );
		}

		[Fact]
		public void GaugeStepsFireOnTheirFramesThenOkMovesOn()
		{
			// The development works out its additions on its first frame; ミキ's four parameters
			// give four gauge steps, at frames 10, 20, 30 and 40.
			Plan();
			Run( "down", "ok", "wait 1" );
			string s = Run( "open 52", "wait 10" );
			// The first gauge step comes 10 frames into form 52, with effect 25 at 120,120 and
			// sound 24.
			Assert.Contains( "effect 25 at 120,120", s );
			Assert.Contains( "se 24", s );
			Run( "ok" );
			Assert.Equal( 0, Top.page_ );
			// The confirm skipped no steps: the next sound comes only on the ninth frame after it.
			Assert.DoesNotContain( "se 24", Run( "wait 8" ) );
			Assert.Contains( "se 24", Run( "wait 1" ) );
			// After the remaining steps, a confirm moves the form to page 1; two more confirms
			// leave 53 and 55 open.
			Run( "wait 41", "ok" );
			Assert.Equal( 1, Top.page_ );
			Run( "ok", "ok" );
			Assert.Equal( "GameForm 53 55", Stack() );
		}

		[Fact]
		public void StartAndLocationTestClose()
		{
			// Form 54 shows popup 16 when confirmed.
			Assert.Contains( "popup 16", Run( "open 54", "ok" ) );
			// The trial of the fighting game in development: its price by its appeal, 500 * 90 / 100.
			Plan();
			Assert.Contains( "number 450 200,100", Run( "open 58", "draw" ) );
			Run( "ok" );
			Assert.Equal( "GameForm 48", Stack() );
		}
	}
}
