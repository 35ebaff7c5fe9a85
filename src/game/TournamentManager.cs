using data;
using form;

namespace game
{
	/// <summary>
	/// Plays out tournament matches: two entrants trade blows, each landing one with a chance by
	/// their strength, until one has landed five.
	/// </summary>
	public class TournamentManager
	{
		private static TournamentManager instance_;

		public int state_;	// 0 idle, 1 a match is on
		public int comboNumMax_;	// the longest run of blows the user's entrant landed
		private bool win1P_;

		public static TournamentManager GetInstance()
		{
			if ( instance_ == null )
			{
				instance_ = new TournamentManager();
			}
			return instance_;
		}

		public void ChangeState( int state ) { state_ = state; }

		/// <summary>Whether the user's entrant won the last match.</summary>
		public bool IsWin1P() { return win1P_; }

		/// <summary>Plays a match; returns true when a wins.</summary>
		public bool PlayMatch( GuestData a, GuestData b, bool aIsUser )
		{
			ChangeState( 1 );
			int evaA = System.Math.Max( a.GetTmCharaEva(), 1 );
			int evaB = System.Math.Max( b.GetTmCharaEva(), 1 );
			int hitsA = 0;
			int hitsB = 0;
			int combo = 0;
			while ( hitsA < 5 && hitsB < 5 )
			{
				if ( GameUtil.Random( evaA + evaB ) < evaA )
				{
					hitsA++;
					combo++;
					if ( aIsUser && combo > comboNumMax_ )
					{
						comboNumMax_ = combo;
					}
				}
				else
				{
					hitsB++;
					combo = 0;
				}
			}
			if ( aIsUser )
			{
				win1P_ = hitsA == 5;
			}
			return hitsA == 5;
		}
	}
}
