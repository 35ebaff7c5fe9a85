using System.Collections.Generic;
using bririlin.unity;
using bririlin.unity.surface;

namespace surface
{
	/// <summary>Options of a touch area; no touch screen here, so they only chain.</summary>
	public class TouchOption
	{
		public static TouchOption Create() { return new TouchOption(); }
		public static TouchOption Create( int kind ) { return new TouchOption(); }

		public TouchOption Margin( int left, int right, int top, int bottom ) { return this; }

		public TouchOption Flag( int flag ) { return this; }
	}

	/// <summary>An effect shown over the screen; arg_ carries what it shows.</summary>
	public class TouchEffect
	{
		public int[] arg_;
	}

	/// <summary>The screen's view: the effects shown. Touch areas are not kept: there is no touch screen here.</summary>
	public class GameView
	{
		private static readonly GameView instance_ = new GameView();

		public readonly List<TouchEffect> effects_ = new List<TouchEffect>();

		public static GameView GetInstance() { return instance_; }

		public TouchEffect AddEffect( int kind, int x, int y, int layer, object arg )
		{
			TouchEffect e = new TouchEffect();
			e.arg_ = (int[])arg;
			effects_.Add( e );
			Player.Log( "effect " + kind + ( x != 0 || y != 0 ? " at " + x + "," + y : "" ) );
			return e;
		}

		public static void AddTouch( Graphics g, int kind, int x, int y, int w, int h, int key, TouchOption opt )
		{
		}

		public static void AddTouch( int kind, TouchOption opt )
		{
		}
	}
}
