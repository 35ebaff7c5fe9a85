using System.Collections.Generic;
using bririlin.unity;
using bririlin.unity.surface;

namespace surface
{
	/// <summary>Options of a touch area: its margins and flags.</summary>
	public class TouchOption
	{
		public int kind_;
		public int[] margin_ = new int[4];
		public int flag_;

		public static TouchOption Create() { return new TouchOption(); }
		public static TouchOption Create( int kind ) { return new TouchOption { kind_ = kind }; }

		public TouchOption Margin( int left, int right, int top, int bottom )
		{
			margin_ = new[] { left, right, top, bottom };
			return this;
		}

		public TouchOption Flag( int flag )
		{
			flag_ |= flag;
			return this;
		}
	}

	/// <summary>An effect shown over the screen; arg_ carries what it shows.</summary>
	public class TouchEffect
	{
		public int kind_;
		public int x_;
		public int y_;
		public int[] arg_;
	}

	/// <summary>The screen's view: the touch areas of the last drawing and the effects shown.</summary>
	public class GameView
	{
		private static readonly GameView instance_ = new GameView();

		public readonly List<int[]> touches_ = new List<int[]>();
		public readonly List<TouchEffect> effects_ = new List<TouchEffect>();

		public static GameView GetInstance() { return instance_; }

		public TouchEffect AddEffect( int kind, int x, int y, int layer, object arg )
		{
			TouchEffect e = new TouchEffect { kind_ = kind, x_ = x, y_ = y, arg_ = arg as int[] };
			effects_.Add( e );
			Player.Log( "effect " + kind + ( x != 0 || y != 0 ? " at " + x + "," + y : "" ) );
			return e;
		}

		public static void AddTouch( Graphics g, int kind, int x, int y, int w, int h, int key, TouchOption opt )
		{
			instance_.touches_.Add( new[] { kind, x, y, w, h, key } );
		}

		public static void AddTouch( int kind, TouchOption opt )
		{
			instance_.touches_.Add( new[] { kind, opt.kind_ } );
		}
	}
}
