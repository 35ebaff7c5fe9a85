using System;
using System.IO;
using bririlin.unity;
using bririlin.unity.util;
using data;
using form;
using game;
using kfw;

namespace main
{
	/// <summary>The start: the master data, a new shop, the form manager with the game form, the canvas and the host.</summary>
	public static class Program
	{
		public static void Main( string[] args )
		{
			int lang = Array.IndexOf( args, "--lang" );
			Start( lang >= 0 ? args[lang + 1] : "ja-JP" ).Run( Console.In, Console.Out );
		}

		public static Player Start( string languageCode )
		{
			Language.code_ = languageCode;
			AppData app = new AppData();
			app.LoadMaster( Path.Combine( AppContext.BaseDirectory, "data", "master.txt" ) );
			MyFormBase.apdat_ = app;
			new UserData( app );
			MyFormBase.canvas_ = new Canvas();
			MyFormBase.formMan_ = new FormManager( MyFormBase.canvas_, app.frmGame_ );
			return new Player( MyFormBase.formMan_, MyFormBase.canvas_, Open, Resolve, Status );
		}

		// What an 'open' command opens.
		private static Form Open( int type )
		{
			return new SubForm( type );
		}

		// The object that an index in an 'open' command names, from the list that holds its type.
		private static object Resolve( Type type, int index )
		{
			if ( type == typeof( GameMachine ) )
			{
				return MyFormBase.udat_.gameMachineList_.ElementAt( index );
			}
			foreach ( System.Reflection.FieldInfo f in typeof( AppData ).GetFields() )
			{
				if ( f.FieldType == type.MakeArrayType() )
				{
					return ( (Array)f.GetValue( MyFormBase.apdat_ ) ).GetValue( index );
				}
			}
			return MyFormBase.udat_.gameDataList_.ElementAt( index );
		}

		private static string Status()
		{
			UserData u = MyFormBase.udat_;
			return "money " + u.money_ + " hearts " + u.heart_;
		}
	}
}
