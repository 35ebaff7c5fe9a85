/*
 * Covers the machine screens: the paged machine list (27), level settings (28 and 90), machine
 * info (88) and the special corners (30, 31, 33). Machine reads the user's machine list by index,
 * and assertions check level, play price, prize and camera state after each key. Price follows
 * level: on a base of 300, levels 0 to 3 give 240, 270, 300 and 330.
 */
using System.Collections.Generic;
using data;
using form;
using game;
using surface;
using Xunit;

namespace tests
{
	public class MachineTests : GameTest
	{
		/// <summary>
		/// Casts the Vector element; assumes index i is within the user's machine list.
		/// </summary>
		private GameMachine Machine( int i ) { return (GameMachine)User.gameMachineList_.ElementAt( i ); }

		[Fact]
		public void MachineListPagesAndOpensOrViewsAMachine()
		{
			Run( "open 27", "down" );
			Assert.Equal( 1, Top.select_ );
			// The last page (no setting) is empty: the cursor stays, confirm does nothing.
			Run( "left", "down", "ok" );
			Assert.Equal( new int[] { 3, 0 }, new int[] { Top.page_, Top.select_ } );
			Assert.Equal( "GameForm 27", Stack() );
			// From the page before it, confirm opens machine 4 in form 28.
			Run( "left", "ok" );
			Assert.Same( Machine( 4 ), Top.gameMachine_ );
			Run( "soft 3", "soft 50" );
			Assert.Equal( "GameForm 27 28", Stack() );
			// Soft key 58 puts machine 4 under the camera, sets game form state 4 and camera state
			// 0, and closes every form.
			string s = Run( "soft 3", "soft 58" );
			Assert.Same( Machine( 4 ), App.camera.subGameMachine_ );
			Assert.Contains( "game form state 4", s );
			Assert.Contains( "camera state 0", s );
			Assert.Equal( "GameForm", Stack() );
		}

		[Fact]
		public void LevelChangesRecalculateTheMachine()
		{
			Run( "open 28 gameMachine_=1", "right" );
			Assert.Equal( 3, Machine( 1 ).gameDifficult_ );
			// Level 3 gives 300 × 11 / 10 = 330.
			Assert.Equal( 300 * 11 / 10, Machine( 1 ).playPrice_ );
			Run( "right", "right" );
			// Two more rights pass level 4 and wrap to 0.
			Assert.Equal( 0, Machine( 1 ).gameDifficult_ );
			Run( "up" );
			Assert.Equal( 2, Top.value1_ );
		}

		[Fact]
		public void AllMachinesTakeTheLevelMirroredUnlessPlayedPlainly()
		{
			// Soft key 51 sets every machine's level, and the two lefts go down to level 0.
			string s = Run( "open 28", "soft 51", "left", "left", "down", "ok" );
			Assert.Contains( "event 124 \"とても易しい\"", s );
			int[] levels = new int[5];
			for ( int i = 0 ; i < 5 ; i++ )
			{
				levels[i] = Machine( i ).gameDifficult_;
			}
			// Machines 3 and 4 take the mirrored level 4 − 0 = 4.
			Assert.Equal( new int[] { 0, 0, 0, 4, 4 }, levels );
			Assert.Equal( 300 * 8 / 10, Machine( 0 ).playPrice_ );
		}

		[Fact]
		public void MachineInfoOpensItsSettingsAndRemovesAStoredGame()
		{
			Run( "open 88 gameMachine_=0", "down" );
			Assert.Equal( 1, Top.page_ );
			// Up and confirm record event 35; closing the message opens form 90 over form 88.
			Run( "up", "ok" );
			Assert.Contains( 35, User.alreadyEvent_ );
			Run( "wait 11", "ok" );
			Assert.Equal( "GameForm 88 90", Stack() );
			// Three owned of item 1 let it be chosen as machine 4's prize, after event 106.
			App.itemData_[1].haveNum_ = 3;
			Run( "soft 3", "soft 3", "open 88 gameMachine_=4", "ok", "wait 11", "ok", "down", "ok" );
			Assert.Contains( 106, User.alreadyEvent_ );
			Assert.Same( App.itemData_[1], Machine( 4 ).prizeItem_ );
			// Keeps the stored game so that its removal can be checked with Contains.
			GameData stored = BaseGameData.GetGame( 4 );
			Run( "soft 47" );
			Assert.Equal( "GameForm 88", Stack() );
			// Right then confirm declines the removal, and form 88 stays open.
			Run( "soft 3", "open 88 gameData_=4 value1_=1", "soft 55", "right", "ok" );
			Assert.Equal( "GameForm 88", Stack() );
			Run( "soft 57", "soft 3", "soft 47" );
			Assert.Equal( "GameForm", Stack() );
			// Confirming removes the game from the user's list and reports it in popup 17.
			string s = Run( "open 88 gameData_=4", "soft 55", "ok", "wait 1" );
			Assert.False( User.gameDataList_.Contains( stored ) );
			Assert.Contains( "popup 17 \"プリクラ\"", s );
			Assert.Equal( "GameForm", Stack() );
			// A developed game lets confirm rename the machine's game to 新台.
			BaseGameData.GetGame( 0 ).develop_ = true;
			Run( "open 88 gameMachine_=0", "ok", "text 新台" );
			Assert.Equal( "新台", Machine( 0 ).GetGameData().name_ );
		}

		[Fact]
		public void MachineLevelEditsLiveAndBackRestoresIt()
		{
			string s = Run( "open 90 gameMachine_=0", "left" );
			// Level 1 costs 300 × 9 / 10 = 270 and shows touch effect 7, whose args are checked
			// below.
			Assert.Equal( 1, Machine( 0 ).gameDifficult_ );
			Assert.Equal( 300 * 9 / 10, Machine( 0 ).playPrice_ );
			Assert.Contains( "effect 7", s );
			List<TouchEffect> effects = GameView.GetInstance().effects_;
			Assert.Equal( new int[] { 70, 100, 359, 88, 0 }, effects[effects.Count - 1].arg_ );
			// Backing out restores level 2 and the price of 300.
			Run( "soft 3" );
			Assert.Equal( 2, Machine( 0 ).gameDifficult_ );
			Assert.Equal( 300, Machine( 0 ).playPrice_ );
			// Down and soft key 1 keep the raised level 3 and record event 105.
			Run( "open 90 gameMachine_=0", "right", "down", "soft 1" );
			Assert.Equal( 3, Machine( 0 ).gameDifficult_ );
			Assert.Contains( 105, User.alreadyEvent_ );
		}

		[Fact]
		public void CornersPageAndRefreshTheirNewMarks()
		{
			App.spCornerData_[0].new_ = true;
			// Confirm opens form 31 over form 30; right moves it to page 1, and a confirm there
			// clears corner 0's new mark.
			Run( "open 30", "ok", "right" );
			Assert.Equal( "GameForm 30 31", Stack() );
			Assert.Equal( 1, Top.page_ );
			Run( "ok" );
			Assert.False( App.spCornerData_[0].new_ );
			// In form 33, the two lefts play jingle 14 and land on page 1.
			Assert.Contains( "jingle 14", Run( "soft 3", "open 33 spCornerData_=2", "left", "left" ) );
			Assert.Equal( 1, Top.page_ );
			Run( "ok" );
			Assert.Equal( "GameForm", Stack() );
		}
	}
}
