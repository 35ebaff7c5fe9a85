// Stand-in for the engine's player loop, keyboard and screen: it reads one typed command a line,
// runs frames of the form manager with those keys, and prints what the screen would show and
// everything that happened in those frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using kfw;

namespace bririlin.unity
{
	public class Player
	{
		private static readonly List<string> log_ = new List<string>();

		private static readonly Dictionary<string, int> KEYS = new Dictionary<string, int>
		{
			{ "ok", 1048576 }, { "up", 131072 }, { "down", 524288 }, { "left", 65536 }, { "right", 262144 },
			{ "k2", 2 }, { "k8", 8 }, { "k128", 128 }, { "k512", 512 },
		};

		private readonly FormManager formMan_;
		private readonly Canvas canvas_;
		private readonly Func<int, Form> open_;
		private readonly Func<Type, int, object> resolve_;
		private readonly Func<string> status_;

		public Player( FormManager formMan, Canvas canvas, Func<int, Form> open, Func<Type, int, object> resolve, Func<string> status )
		{
			formMan_ = formMan;
			canvas_ = canvas;
			open_ = open;
			resolve_ = resolve;
			status_ = status;
		}

		public static void Log( string line ) { log_.Add( line ); }

		public void Run( TextReader input, TextWriter output )
		{
			string line;
			while ( ( line = input.ReadLine() ) != null )
			{
				output.Write( Execute( line ) );
			}
		}

		public string Execute( string line )
		{
			StringBuilder sb = new StringBuilder();
			string[] w = line.Trim().Split( ' ', StringSplitOptions.RemoveEmptyEntries );
			if ( w.Length == 0 || w[0].StartsWith( "#" ) )
			{
				return string.Empty;
			}
			sb.Append( "> " ).Append( line.Trim() ).Append( '\n' );
			try
			{
				switch ( w[0] )
				{
				case "open":
					Form f = open_( int.Parse( w[1] ) );
					for ( int i = 2 ; i < w.Length ; i++ )
					{
						string[] kv = w[i].Split( '=' );
						FieldInfo fi = f.GetType().GetField( kv[0] );
						int n = int.Parse( kv[1] );
						fi.SetValue( f, fi.FieldType == typeof( int ) ? n : fi.FieldType == typeof( bool ) ? n != 0 : resolve_( fi.FieldType, n ) );
					}
					formMan_.Push( f );
					formMan_.Flush();
					break;
				case "hold":
					for ( int i = 0 ; i < int.Parse( w[2] ) ; i++ )
					{
						Frame( KEYS[w[1]] );
					}
					break;
				case "wait":
					for ( int i = 0 ; i < int.Parse( w[1] ) ; i++ )
					{
						Frame( 0 );
					}
					break;
				case "soft":
					canvas_.softKey_ = int.Parse( w[1] );
					Frame( 0 );
					break;
				case "text":
					if ( canvas_.panel_ == null )
					{
						sb.Append( "  no text panel is open\n" );
						break;
					}
					canvas_.panel_.Finish( canvas_, line.Trim().Length > 4 ? line.Trim().Substring( 5 ) : string.Empty );
					break;
				case "draw":
					canvas_.graphics_.log_.Clear();
					formMan_.Top.Draw( canvas_.graphics_ );
					foreach ( string s in canvas_.graphics_.log_ )
					{
						sb.Append( "  draw: " ).Append( s ).Append( '\n' );
					}
					break;
				default:
					int keys = 0;
					foreach ( string k in w )
					{
						keys |= KEYS[k];
					}
					Frame( keys );
					break;
				}
			}
			catch ( Exception e )
			{
				sb.Append( "  error: " ).Append( e.GetType().Name ).Append( ": " ).Append( e.Message ).Append( '\n' );
			}
			canvas_.input_.NextFrame( 0 );
			canvas_.softKey_ = -1;
			foreach ( string s in log_ )
			{
				sb.Append( "  " ).Append( s ).Append( '\n' );
			}
			log_.Clear();
			sb.Append( State() );
			return sb.ToString();
		}

		private void Frame( int keys )
		{
			canvas_.input_.NextFrame( keys );
			formMan_.UpdateFrame();
			canvas_.softKey_ = -1;
		}

		private string State()
		{
			StringBuilder sb = new StringBuilder( "  forms:" );
			foreach ( Form f in formMan_.Forms )
			{
				FieldInfo t = f.GetType().GetField( "type_" );
				sb.Append( ' ' ).Append( t != null ? t.GetValue( f ).ToString() : f.GetType().Name );
			}
			sb.Append( "\n  top:" );
			Form top = formMan_.Top;
			foreach ( string n in new string[] { "select_", "page_", "frame_", "scrollValue_", "result_" } )
			{
				FieldInfo fi = top.GetType().GetField( n );
				if ( fi != null )
				{
					sb.Append( ' ' ).Append( n ).Append( '=' ).Append( fi.GetValue( top ) );
				}
			}
			foreach ( FieldInfo fi in top.GetType().GetFields() )
			{
				if ( fi.FieldType == typeof( java.util.Vector ) && fi.GetValue( top ) != null )
				{
					sb.Append( ' ' ).Append( fi.Name ).Append( '=' ).Append( ( (java.util.Vector)fi.GetValue( top ) ).Size() );
				}
			}
			sb.Append( "\n  " ).Append( status_() ).Append( '\n' );
			return sb.ToString();
		}
	}
}
