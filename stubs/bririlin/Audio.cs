// Stand-in for the engine's sound: nothing is played, every call is recorded in the host's log.
namespace bririlin.unity.audio
{
	public static class Sound
	{
		public static void Play( string kind, int id )
		{
			bririlin.unity.Player.Log( kind + " " + id );
		}
	}
}
