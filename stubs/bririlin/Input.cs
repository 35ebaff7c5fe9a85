// Stand-in for the engine's key input: the keys held in this frame and the earlier ones, from which
// a press (pulse), a hold (state) and an auto-repeat are computed.
namespace bririlin.unity.input
{
	public class KeyInput
	{
		private int now_;
		private int old_;
		// Frames each bit of the 32 key bits has been held.
		private readonly int[] held_ = new int[32];

		public void NextFrame( int keys )
		{
			old_ = now_;
			now_ = keys;
			for ( int i = 0 ; i < 32 ; i++ )
			{
				held_[i] = ( keys & ( 1 << i ) ) != 0 ? held_[i] + 1 : 0;
			}
		}

		public bool IsPulse( int key ) { return ( now_ & key ) != 0 && ( old_ & key ) == 0; }
		public bool IsState( int key ) { return ( now_ & key ) != 0; }

		// Fires on the first frame, then after 8 frames every 3rd.
		public bool IsRepeat( int key )
		{
			for ( int i = 0 ; i < 32 ; i++ )
			{
				int n = held_[i];
				if ( ( key & ( 1 << i ) ) != 0 && ( n == 1 || ( n > 8 && ( n - 9 ) % 3 == 0 ) ) )
				{
					return true;
				}
			}
			return false;
		}
	}
}
