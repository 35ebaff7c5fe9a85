using form;

namespace event1
{
	/// <summary>
	/// Runs an event script of the data: "money N", "guest N", "game N" or "item N", several
	/// separated by ';', each granted through the reward form (TYPE_GET_OBJ_WIN).
	/// </summary>
	public static class ScriptRunner
	{
		// The reward kinds by getObjType_.
		private static readonly string[] KINDS = { "money", "guest", "", "game", "item" };

		public static void Run( string script, string name )
		{
			bririlin.unity.Player.Log( "script \"" + script + "\"" );
			foreach ( string cmd in ( script != null ? script : string.Empty ).Split( ';', System.StringSplitOptions.RemoveEmptyEntries ) )
			{
				string[] w = cmd.Trim().Split( ' ' );
				SubForm sub = new SubForm( SubForm.TYPE_GET_OBJ_WIN );
				sub.getObjType_ = System.Array.IndexOf( KINDS, w[0] );
				sub.getObjValue_ = int.Parse( w[1] );
				MyFormBase.apdat_.Push( sub );
			}
		}
	}
}
