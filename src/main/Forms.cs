using bririlin.unity;
using bririlin.unity.surface;
using bririlin.unity.ui;
using form;
using game;

namespace main
{
	/// <summary>The game form: the town map at the bottom of the form stack.</summary>
	public class GameForm : MyFormBase
	{
		public int state_;

		/// <summary>On top again with a tournament's result waiting, it opens the tally.</summary>
		public override bool Update()
		{
			if ( udat_.tm_[9] == 1 )
			{
				Push( new SubForm( 39 ) );
			}
			return true;
		}

		public void ChangeState( int state )
		{
			state_ = state;
			Player.Log( "game form state " + state );
		}
	}

	/// <summary>The title form: what the new-game screen names the shop.</summary>
	public class TitleForm : MyFormBase
	{
		public string newGameName_ = "ゲームセンター";
	}

	/// <summary>The town camera: what it follows on the map.</summary>
	public class Camera
	{
		public int state_;
		public GameMachine subGameMachine_;
		public Human subPlayer_;

		public void ChangeState( int state )
		{
			state_ = state;
			Player.Log( "camera state " + state );
		}
	}

	/// <summary>The save's strings: strs[0] is the shop's name.</summary>
	public class SaveData
	{
		public string[] strs = { "ゲームセンター" };
	}

	/// <summary>The common images and sprites: blank placeholders.</summary>
	public class ResCom
	{
		public Image[] img = new Image[256];
		public Sprite[] seb = new Sprite[64];

		public ResCom()
		{
			for ( int i = 0 ; i < img.Length ; i++ )
			{
				img[i] = new Image( "img" + i );
			}
			for ( int i = 0 ; i < seb.Length ; i++ )
			{
				seb[i] = new Sprite( i );
			}
		}
	}
}
