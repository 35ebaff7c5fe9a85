/*
 * Draws the sub-screen that type_ selects, reading the lists and values that OnOpen and the update
 * methods leave in ary1, page_, scrollValue_, select_, value1_ and value2_. The list screens draw
 * only the five rows from scrollValue_ that the list cursor keeps in view. The smaller helpers
 * below draw nothing themselves: each appends a line describing what it would draw to g.log_.
 */
using bririlin.unity.surface;
using data;
using main;

namespace form
{
	/// <summary>What each sub-screen draws.</summary>
	public partial class SubForm : MyFormBase
	{
		public override void Draw( Graphics g )
		{
			// These guest-list types all go to one drawer, whose layout is picked again by type_.
			if ( type_ == 23 || type_ == 34 || type_ == 45 || type_ == 46 || type_ == TYPE_DEVEL_NV_SELE_DEVELOPER || type_ == TYPE_GAMEROOM2_SELE_GUEST || type_ == TYPE_GAMEROOM2_SELE_GUESTADD || type_ == TYPE_GAMEROOM2_FINISH_BONUS || type_ == TYPE_CHARA_INFO_GOODFRIEND_LIST || type_ == TYPE_CLERK_MANAGE )
			{
				Draw_guestSelectCommon( g, type_ );
			}
			else if ( type_ == 26 || type_ == TYPE_SHOPPING_ITEMSELECT )
			{
				g.SetColor( SC_WINDOW_BLACK );
				g.DrawString( helpMsg_, 120, 20, Graphics.TOP | Graphics.HCENTER );
				// Rows start at scrollValue_ and stop after five or at the list's end; with 10
				// items and scrollValue_ 3, items 3 to 7 are drawn.
				for ( int i = scrollValue_ ; i < ary1.Size() && i < scrollValue_ + 5 ; i++ )
				{
					ItemData item = (ItemData)ary1.ElementAt( i );
					// Each row is 22 pixels below the previous one, so the third visible row sits
					// at y 104.
					int y = 60 + ( i - scrollValue_ ) * 22;
					if ( i == select_ )
					{
						g.SetColor( SC_WINDOW_SELECT );
						// The highlight starts 3 pixels above the text so that it frames the row.
						g.FillRect( 23, y - 3, 191, 19 );
					}
					if ( item.new_ )
					{
						g.DrawImage( apdat_.resCom_.img[147], 10, y + 2 );
					}
					g.SetColor( SC_WINDOW_BLACK );
					// Items that stock themselves get soft label 54 in parentheses after their
					// name.
					g.DrawString( item.name_ + ( item.isAutoStock_ ? " (" + AppData.softLabels_[54] + ")" : "" ), 30, y );
					if ( type_ == TYPE_SHOPPING_ITEMSELECT )
					{
						// Only the shop screen shows a price, which depends on value1_, the shop's
						// mode.
						apdat_.Draw_money( g, 170, y, item.GetPrice( value1_ ), 11 );
					}
					apdat_.DrawNumImage( g, 11, item.haveNum_, 210, y, 0, 3 );
				}
			}
			else if ( type_ == 41 )
			{
				for ( int i = scrollValue_ ; i < ary1.Size() && i < scrollValue_ + 5 ; i++ )
				{
					TMBonusData bonus = (TMBonusData)ary1.ElementAt( i );
					// Bonuses in state 2 are drawn black with a suffix, and all others gray.
					g.SetColor( bonus.state_ == 2 ? SC_WINDOW_BLACK : SC_WINDOW_GRAY );
					g.DrawString( bonus.name_ + ( bonus.state_ == 2 ? " " + LT( "達成" ) : "" ), 30, 60 + ( i - scrollValue_ ) * 22 );
				}
			}
			else if ( type_ == TYPE_DEVEL_NV_LOCATIONTEST )
			{
				g.SetColor( SC_WINDOW_BLACK );
				g.DrawString( LT( "<0>の売上予想", udat_.GetGameDevelGameData().name_ ), 20, 80 );
				// workI_[0] is the figure OnOpen worked out for this type.
				apdat_.Draw_money( g, 200, 100, workI_[0], 11 );
			}
			else if ( type_ == 110 )
			{
				g.SetColor( SC_WINDOW_BLACK );
				g.DrawString( LT( "イベント <0>", value1_ ), 20, 150 );
				// Every non-null line is drawn at the same y, so a later line draws over an
				// earlier one.
				foreach ( string text in eventText_ )
				{
					if ( text != null )
					{
						g.DrawString( text, 20, 170 );
					}
				}
			}
			else if ( type_ == 31 || type_ == 32 || type_ == 33 )
			{
				g.SetColor( SC_WINDOW_BLACK );
				// The template shows a one-based page over the count, so page_ 0 of three pages
				// reads 1 of 3.
				g.DrawString( LT( "<0>/<1>", page_ + 1, ary1.Size() ), 200, 20 );
				// ary1 holds one string per page, so page_ must stay below ary1.Size().
				g.DrawString( (string)ary1.ElementAt( page_ ), 120, 80, Graphics.TOP | Graphics.HCENTER );
			}
			else if ( type_ == TYPE_SHOPPING_ITEMSELECT2 )
			{
				g.SetColor( SC_WINDOW_BLACK );
				g.DrawString( itemData_.name_, 120, 80, Graphics.TOP | Graphics.HCENTER );
				apdat_.DrawNumImage( g, 11, value2_, 120, 100, 0, 3 );
				// The total is the unit price times the quantity value2_; at 150 each, 3 cost 450.
				apdat_.Draw_money( g, 180, 120, itemData_.GetPrice( value1_ ) * value2_, 11 );
			}
		}

		public void Draw_titleBarArrow( Graphics g, int w, int h )
		{
			g.log_.Add( "title bar arrows" );
		}

		public void Draw_icon( Graphics g, int x, int y, int kind, int index )
		{
			g.log_.Add( "icon " + kind + ":" + index + " " + x + "," + y );
		}

		public void Draw_charaBackRect( Graphics g, int x, int y, int w, int h )
		{
			g.log_.Add( "chara back " + x + "," + y );
		}

		public void Draw_charaClip( Graphics g, int x, int y, int faceImg, int bodyImg, int dir, int w, int h )
		{
			g.log_.Add( "chara face " + faceImg + " body " + bodyImg + " " + x + "," + y );
		}

		public void Draw_tmParamMeter( Graphics g, int x, int y, int eva )
		{
			g.log_.Add( "meter " + eva + " " + x + "," + y );
		}

		public void Draw_twoFaceCharaIcon_president( Graphics g, int x1, int x2, int y )
		{
			// The manager is hero data 0, and the same face is logged at both positions.
			GuestData hero = GuestData.GetHeroData( 0 );
			g.log_.Add( "manager face " + hero.faceImg_ + ":" + hero.faceIndex_ + " " + x1 + "," + y + " and " + x2 + "," + y );
		}
	}
}
