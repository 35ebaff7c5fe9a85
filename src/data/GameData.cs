using form;

namespace data
{
	/// <summary>A game the user owns: the units held, its parameters and popularity.</summary>
	public class GameData
	{
		private static int nextUid_ = 1;

		public int uid_;
		public int baseGameDataId_;
		public string name_;
		public int num_;
		public int setInfo_;	// 1: stored, not placed
		public bool develop_;
		public int[] param_ = new int[4];
		public int[] generationPopular_ = new int[6];
		public int[] genderPopular_ = new int[2];

		public GameData( int baseId, int num )
		{
			uid_ = nextUid_++;
			baseGameDataId_ = baseId;
			num_ = num;
			name_ = GetBaseGameData().name_;
			GetBaseGameData().param_.CopyTo( param_, 0 );
		}

		public BaseGameData GetBaseGameData() { return MyFormBase.apdat_.baseGameData_[baseGameDataId_]; }

		public static GameData Get_develGameData() { return MyFormBase.udat_.GetGameDevelGameData(); }

		public bool IsDevelopGameData() { return develop_; }

		public void AddNum( int num ) { num_ += num; }

		// The fee for the game's use in an activity: a tenth of its price.
		public int GetActivityJoinCost() { return param_[0] / 10; }

		public int GetDevelItemNum() { return MyFormBase.udat_.develBtmItemList_.Size(); }

		// Concepts a development can take: two, one more each third development of the genre.
		public int GetDevelCapacity() { return 2 + GetBaseGameData().develNum_ / 3; }

		public void AddParam( int index, int value ) { param_[index] += value; }
		public void AddGenerationPopuar( int index, int value ) { generationPopular_[index] += value; }
		public void AddGenderPopuar( int index, int value ) { genderPopular_[index] += value; }
	}
}
