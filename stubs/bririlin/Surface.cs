// Stand-ins for the engine's screen: Graphics records every drawing call as a line of text, Font
// measures text (12 for a full-width character, 6 for any other), Image and Sprite are blank
// placeholders that record where they were drawn.
using System.Collections.Generic;

namespace bririlin.unity.surface
{
	public class Font
	{
		public int size_;

		public Font( int size ) { size_ = size; }

		public int StringWidth( string s )
		{
			int w = 0;
			foreach ( char c in s != null ? s : string.Empty )
			{
				w += ( c < 0x100 || ( c >= 0xFF61 && c <= 0xFF9F ) ) ? 6 : 12;
			}
			return w;
		}
	}

	public class Image
	{
		public readonly string name_;

		public Image( string name ) { name_ = name; }
	}

	public class Graphics
	{
		public const int HCENTER = 1;
		public const int RIGHT = 8;
		public const int TOP = 16;

		public readonly List<string> log_ = new List<string>();
		private Font font_ = new Font( 12 );
		private int color_;

		public Font GetFont() { return font_; }
		public void SetFont( Font font ) { font_ = font; }
		public void SetColor( int color ) { color_ = color; }

		public void DrawString( string s, int x, int y ) { DrawString( s, x, y, TOP ); }

		public void DrawString( string s, int x, int y, int anchor )
		{
			log_.Add( "text \"" + s + "\" " + x + "," + y + " colour " + color_.ToString( "X6" ) + " size " + font_.size_ + ( anchor == TOP ? "" : " anchor " + anchor ) );
		}

		public void DrawString2( string s, int x, int y, int anchor ) { DrawString( s, x, y, anchor ); }

		public void DrawImage( Image img, int x, int y )
		{
			log_.Add( "image " + img.name_ + " " + x + "," + y );
		}

		public void FillRect( int x, int y, int w, int h )
		{
			log_.Add( "rect " + x + "," + y + " " + w + "x" + h + " colour " + color_.ToString( "X6" ) );
		}
	}
}

namespace bririlin.unity.ui
{
	using bririlin.unity.surface;

	public class Sprite
	{
		private readonly int id_;

		public Sprite( int id ) { id_ = id; }

		public void Draw( Graphics g, int x, int y, Image[] img )
		{
			g.log_.Add( "sprite " + id_ + " " + x + "," + y );
		}
	}
}
