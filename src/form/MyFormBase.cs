/*
 * Keeps the state every form shares in statics (app data, user data, canvas and form manager), so
 * all forms reach the same data and form stack. Each instance keeps its own selection, result,
 * soft labels and a stack of saved font sizes.
 */
using System.Collections.Generic;
using bririlin.unity.surface;
using bririlin.unity.util;
using kfw;
using main;
using data;

namespace form
{
	/// <summary>
	/// The base of the game's forms: the shared data, the canvas, the form manager, texts, soft
	/// labels and font sizes.
	/// </summary>
	public class MyFormBase : Form
	{
		public static AppData apdat_;
		public static UserData udat_;
		public static Canvas canvas_;
		public static FormManager formMan_;

		public const int SC_WINDOW_BLACK	= 0x000000;
		public const int SC_WINDOW_GRAY		= 0x808080;
		public const int SC_WINDOW_SELECT	= 0xFFE080;

		public const string BUTTONSTR_HAI_IIE	= "はい\tいいえ";

		public const int DEF_WSIZE_H1			= 150;

		public int select_;
		public int result_;

		private string leftSoftLabel_ = string.Empty;
		private string rightSoftLabel_ = string.Empty;
		private readonly Stack<int> fontSizes_ = new Stack<int>();

		/// <summary>The text with &lt;0&gt;, &lt;1&gt; ... replaced by the args.</summary>
		public static string LT( string text, params object[] args )
		{
			for ( int i = 0 ; i < args.Length ; i++ )
			{
				// LT("<0> of <1>", 3, 5) gives "3 of 5"; a placeholder with no matching argument
				// stays as written.
				text = text.Replace( "<" + i + ">", args[i] + string.Empty );
			}
			return text;
		}

		public static bool En()
		{
			return Language.GetLanguageCode() == "en-US";
		}

		public bool Push( Form f )
		{
			return formMan_.Push( f );
		}

		public bool Pop()
		{
			// The form passes itself, so the manager knows which form closes.
			return formMan_.Pop( this );
		}

		public void SetSoftLabel( string left, string right, string left2, string right2 )
		{
			leftSoftLabel_ = left;
			rightSoftLabel_ = right;
		}

		public string GetLeftSoftLabel() { return leftSoftLabel_; }
		public string GetRightSoftLabel() { return rightSoftLabel_; }

		public void PushFontSize( Graphics g, int size )
		{
			// Every PushFontSize needs a matching BackFontSize: calling BackFontSize on an empty
			// stack throws InvalidOperationException.
			fontSizes_.Push( g.GetFont().size_ );
			g.SetFont( new Font( size ) );
		}

		public void BackFontSize( Graphics g )
		{
			g.SetFont( new Font( fontSizes_.Pop() ) );
		}
	}
}
