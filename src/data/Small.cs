using form;

namespace data
{
	/// <summary>A high-score challenge of the association: the base game it is on.</summary>
	public class HscData
	{
		// The cost a game gains by the rank the challenge reached.
		public static readonly int[] RANKUP_ADDPRICE = { 0, 10, 20, 40, 80 };

		public int id_;
		public string name_;
		public int game_;

		// hsc,id,name,baseGame
		public HscData( string[] f )
		{
			id_ = int.Parse( f[0] );
			name_ = f[1];
			game_ = int.Parse( f[2] );
		}
	}

	/// <summary>A special corner of the shop.</summary>
	public class SpCornerData
	{
		public int id_;
		public string name_;
		public int state_;	// 0 hidden, 1 appeared
		public bool new_;
		public string[] pages_;	// what its pages tell

		// corner,id,name,state,page|page|...
		public SpCornerData( string[] f )
		{
			id_ = int.Parse( f[0] );
			name_ = f[1];
			state_ = int.Parse( f[2] );
			pages_ = f[3].Split( '|' );
		}

		public void ChangeState( int state )
		{
			state_ = state;
			new_ = state == 1;
		}
	}

	/// <summary>A battle character that a tournament entrant plays.</summary>
	public class ActChara
	{
		public int id_;
		public string name_;

		// actchara,id,name
		public ActChara( string[] f )
		{
			id_ = int.Parse( f[0] );
			name_ = f[1];
		}
	}

	/// <summary>The generations of guests and what their events give.</summary>
	public static class GenerationData
	{
		// By event row: {generation, play money added}
		public static readonly int[][] EVENTOCCUR_DATA =
		{
			new int[] { 0, 5 }, new int[] { 1, 10 }, new int[] { 2, 10 }, new int[] { 3, 20 }, new int[] { 4, 20 }, new int[] { 5, 30 },
		};
	}
}
