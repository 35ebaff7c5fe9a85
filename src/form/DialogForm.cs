/*
 * Splits the caption string at each tab into buttons, moves a wrapping selection over them on the
 * arrow keys and closes itself through Pop once a choice is made.
 */
using bririlin.unity.surface;

namespace form
{
	/// <summary>
	/// A question with buttons: ok sets result_ to the chosen button (0 is the first), back sets
	/// the last; either closes it.
	/// </summary>
	public class DialogForm : MyFormBase
	{
		public int dialogId_;
		public readonly string message_;
		public readonly string[] buttons_;

		public DialogForm( string message, string buttons )
		{
			message_ = message;
			buttons_ = buttons.Split( '\t' );
		}

		public override void OnOpen()
		{
			bririlin.unity.Player.Log( "dialog \"" + message_ + "\" [" + string.Join( "/", buttons_ ) + "]" );
		}

		public override bool Update()
		{
			int col = buttons_.Length;
			if ( canvas_.CheckKeyRepeat( 65536 ) || canvas_.CheckKeyRepeat( 131072 ) )
			{
				// Adding col - 1 instead of subtracting 1 keeps the modulo non-negative: with two
				// buttons, 0 becomes 1.
				select_ = ( select_ + col - 1 ) % col;
			}
			if ( canvas_.CheckKeyRepeat( 262144 ) || canvas_.CheckKeyRepeat( 524288 ) )
			{
				select_ = ( select_ + 1 ) % col;
			}
			if ( canvas_.CheckKeyPulse( 1048576 ) )
			{
				result_ = select_;
				return Pop();
			}
			if ( apdat_.IsPushSoftLabel( 3 ) )
			{
				// Back picks the last button, which in BUTTONSTR_HAI_IIE is the "いいえ" choice.
				result_ = col - 1;
				return Pop();
			}
			return true;
		}

		public override void Draw( Graphics g )
		{
			g.SetColor( SC_WINDOW_BLACK );
			g.DrawString( message_, 120, 100, Graphics.TOP | Graphics.HCENTER );
			for ( int i = 0 ; i < buttons_.Length ; i++ )
			{
				// Buttons stand 60 apart from x 80, and the selected one is marked with an
				// asterisk.
				g.DrawString( ( i == select_ ? "*" : " " ) + buttons_[i], 80 + 60 * i, 130 );
			}
		}
	}
}
