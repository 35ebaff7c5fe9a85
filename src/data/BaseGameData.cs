using form;

namespace data
{
	/// <summary>A kind of game of the master data: its icon, how it is played and its parameters.</summary>
	public class BaseGameData
	{
		// The captions of the difficulty levels, by info type index, and of the setting itself.
		public static readonly string[][] INFO_DIFFICULTSTR3 =
		{
			new string[] { "とても易しい", "易しい", "普通", "難しい", "とても難しい" },
			new string[] { "とても少ない", "少ない", "普通", "多い", "とても多い" },
			new string[] { "とても弱い", "弱い", "普通", "強い", "とても強い" },
		};
		public static readonly string[] INFO_DIFFICULTSTR4 = { "難易度", "払い出し", "アームの強さ" };

		public int id_;
		public string name_;
		public int icon_;
		public int playHow_;
		public int infoType_;	// 0 video game, 1 medal game, 2 UFO catcher, 3 no setting
		public int[] param_ = new int[4];	// 0 price, 1 and 2 appeal, 3 cost
		public int develNum_;
		public int[] gameRoomUpValue_ = new int[1];

		// basegame,id,name,icon,playHow,infoType,p0,p1,p2,p3,gameRoomUpParam
		public BaseGameData( string[] f )
		{
			id_ = int.Parse( f[0] );
			name_ = f[1];
			icon_ = int.Parse( f[2] );
			playHow_ = int.Parse( f[3] );
			infoType_ = int.Parse( f[4] );
			for ( int i = 0 ; i < 4 ; i++ )
			{
				param_[i] = int.Parse( f[5 + i] );
			}
			gameRoomUpValue_[0] = int.Parse( f[9] );
		}

		public int GetDataParam( int index ) { return param_[index]; }
		public void AddParam( int index, int value ) { param_[index] += value; }

		public int GetInfoType() { return infoType_; }
		public int GetInfoTypeIndex() { return infoType_ < INFO_DIFFICULTSTR4.Length ? infoType_ : 0; }

		/// <summary>The user's game of this kind; a new one, held once, when the user has none.</summary>
		public static GameData GetGame( int baseId )
		{
			java.util.Vector list = MyFormBase.udat_.gameDataList_;
			for ( int i = 0 ; i < list.Size() ; i++ )
			{
				GameData g = (GameData)list.ElementAt( i );
				if ( g.baseGameDataId_ == baseId && !g.IsDevelopGameData() )
				{
					return g;
				}
			}
			GameData game = new GameData( baseId, 1 );
			list.AddElement( game );
			return game;
		}
	}
}
