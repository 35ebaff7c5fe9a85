using bririlin.unity.surface;
using data;

namespace form
{
	/// <summary>What each sub-screen draws.</summary>
	public partial class SubForm : MyFormBase
	{
		public override void Draw( Graphics g )
		{
			if ( type_ == 23 || type_ == 34 || type_ == 45 || type_ == 46 || type_ == TYPE_DEVEL_NV_SELE_DEVELOPER || type_ == TYPE_GAMEROOM2_SELE_GUEST || type_ == TYPE_GAMEROOM2_SELE_GUESTADD || type_ == TYPE_GAMEROOM2_FINISH_BONUS || type_ == TYPE_CHARA_INFO_GOODFRIEND_LIST || type_ == TYPE_CLERK_MANAGE )
			{
				Draw_guestSelectCommon( g, type_ );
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
			GuestData hero = GuestData.GetHeroData( 0 );
			g.log_.Add( "manager face " + hero.faceImg_ + ":" + hero.faceIndex_ + " " + x1 + "," + y + " and " + x2 + "," + y );
		}
	}
}
