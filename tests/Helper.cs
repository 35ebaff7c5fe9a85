/*
 * Base for the game tests: each instance starts a new game through Program.Start. It reaches the
 * game's shared data through MyFormBase's static fields and sends typed command lines to the
 * player. Run concatenates the player's output and fails the test on any "error:" text. Items
 * copies a Vector into an array, and Stack lists the open forms in the order the form manager
 * gives them.
 */
using bririlin.unity;
using data;
using form;
using main;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace tests
{
	/// <summary>A new game through the start, and typed commands to it.</summary>
	public abstract class GameTest
	{
		protected readonly Player player_ = Program.Start( "ja-JP" );
		protected AppData App { get { return MyFormBase.apdat_; } }
		protected UserData User { get { return MyFormBase.udat_; } }
		/// <summary>
		/// The as cast makes Top null when the top form is not a SubForm.
		/// </summary>
		protected SubForm Top { get { return MyFormBase.formMan_.Top as SubForm; } }

		protected string Run( params string[] lines )
		{
			string all = string.Empty;
			foreach ( string line in lines )
			{
				all += player_.Execute( line );
			}
			// The whole concatenated output is checked at once, so an error from any one command
			// fails the call.
			Assert.DoesNotContain( "error:", all );
			return all;
		}

		protected static object[] Items( java.util.Vector v )
		{
			object[] a = new object[v.Size()];
			for ( int i = 0 ; i < a.Length ; i++ )
			{
				a[i] = v.ElementAt( i );
			}
			return a;
		}

		protected string Stack()
		{
			string s = string.Empty;
			foreach ( kfw.Form f in MyFormBase.formMan_.Forms )
			{
				// A SubForm shows as its type number and any other form as its class name, which
				// gives strings such as "GameForm 27 28".
				s += ( f is SubForm ? ( (SubForm)f ).type_.ToString() : f.GetType().Name ) + " ";
			}
			return s.Trim();
		}
	}
}
