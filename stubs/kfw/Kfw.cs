// Stand-in for the kfw form framework: the form base, the form manager with its stack, the canvas
// that hands the keys and soft keys of a frame to the forms, and the text-entry panel.
using System.Collections.Generic;
using bririlin.unity.input;
using bririlin.unity.surface;

namespace kfw
{
	public abstract class Form
	{
		public int frame_;
		// Forms that open, in order, once this one closes.
		internal List<Form> next_ = new List<Form>();

		public virtual void OnOpen() { }
		public virtual bool Update() { return true; }
		public virtual void Draw( Graphics g ) { }
	}

	public class Canvas
	{
		public readonly KeyInput input_ = new KeyInput();
		public readonly Graphics graphics_ = new Graphics();
		// The soft key pressed in this frame, -1 for none.
		public int softKey_ = -1;
		// The open text-entry panel and what it calls with the words.
		public panel.MainPanel panel_;

		public bool CheckKeyPulse( int key ) { return input_.IsPulse( key ); }
		public bool CheckKeyState( int key ) { return input_.IsState( key ); }
		public bool CheckKeyRepeat( int key ) { return input_.IsRepeat( key ); }
	}

	public class FormManager
	{
		private readonly List<Form> stack_ = new List<Form>();
		private readonly List<Form> pushed_ = new List<Form>();
		private readonly List<Form> closedNext_ = new List<Form>();
		private readonly Canvas canvas_;

		public FormManager( Canvas canvas, Form bottom )
		{
			canvas_ = canvas;
			stack_.Add( bottom );
		}

		public IReadOnlyList<Form> Forms { get { return stack_; } }
		public Form Top { get { return stack_[stack_.Count - 1]; } }

		// Forms pushed during one update open after it: the first at once, each next one when the
		// one before it closes.
		public bool Push( Form f )
		{
			pushed_.Add( f );
			return true;
		}

		public bool Pop( Form f )
		{
			if ( stack_.Remove( f ) )
			{
				closedNext_.AddRange( f.next_ );
			}
			return true;
		}

		// Closes every form above the given one, which becomes current.
		public void ChangeCurrentForm( Form f, bool b )
		{
			stack_.Clear();
			stack_.Add( f );
			closedNext_.Clear();
		}

		public void DrawAllForms()
		{
			foreach ( Form f in stack_.ToArray() )
			{
				f.Draw( canvas_.graphics_ );
			}
			bririlin.unity.Player.Log( "all forms redrawn" );
		}

		// One frame: the top form's frame_ goes up by one and it updates; then what it pushed opens.
		public void UpdateFrame()
		{
			Form top = Top;
			top.frame_++;
			top.Update();
			Flush();
		}

		public void Flush()
		{
			List<Form> seq = new List<Form>( pushed_ );
			seq.AddRange( closedNext_ );
			pushed_.Clear();
			closedNext_.Clear();
			if ( seq.Count > 0 )
			{
				Form first = seq[0];
				first.next_ = seq.GetRange( 1, seq.Count - 1 );
				stack_.Add( first );
				first.OnOpen();
			}
		}
	}
}

namespace kfw.panel
{
	public class MainPanel
	{
		public delegate void OnFinishMethod( string text );

		public readonly string title_;
		public readonly string text_;
		public readonly int maxLength_;
		private OnFinishMethod onFinish_;

		public MainPanel( string title, string text, int maxLength )
		{
			title_ = title;
			text_ = text;
			maxLength_ = maxLength;
		}

		public void Show( Canvas canvas, OnFinishMethod onFinish )
		{
			onFinish_ = onFinish;
			canvas.panel_ = this;
			bririlin.unity.Player.Log( "text panel \"" + title_ + "\" \"" + text_ + "\"" );
		}

		// The words typed, cut to the length limit (a full-width character counts 2, any other 1).
		public void Finish( Canvas canvas, string words )
		{
			canvas.panel_ = null;
			int len = 0;
			int i = 0;
			for ( ; i < words.Length ; i++ )
			{
				len += words[i] < 0x100 || ( words[i] >= 0xFF61 && words[i] <= 0xFF9F ) ? 1 : 2;
				if ( len > maxLength_ )
				{
					break;
				}
			}
			onFinish_( words.Substring( 0, i ) );
		}
	}
}
