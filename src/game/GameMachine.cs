using data;

namespace game
{
	/// <summary>A machine placed in the shop: the game it runs and its difficulty.</summary>
	public class GameMachine
	{
		private readonly GameData gameData_;
		public int gameDifficult_ = 2;
		public ItemData prizeItem_;	// a UFO catcher's prize
		// What the machine earns a play and how much guests like it, from its game and difficulty.
		public int playPrice_;
		public int appeal_;

		public GameMachine( GameData gameData )
		{
			gameData_ = gameData;
			UpdateParam();
		}

		public GameData GetGameData() { return gameData_; }
		public BaseGameData GetBaseGameData() { return gameData_.GetBaseGameData(); }

		// A harder setting earns more a play and draws fewer guests.
		public void UpdateParam()
		{
			playPrice_ = gameData_.param_[0] * ( 8 + gameDifficult_ ) / 10;
			appeal_ = gameData_.param_[1] + gameData_.param_[2] - gameDifficult_ * 5;
		}
	}
}
