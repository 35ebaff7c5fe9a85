/*
 * Holds the master records read by LoadMaster and the objects the screens share, and gives the
 * screens one place to reach the form manager, canvas, sound, the user's money and events.
 * LoadMaster must run before any array field is read, since the arrays stay null until it
 * finishes; Program.Start calls it before setting MyFormBase.apdat_. Helpers that touch the user
 * go through MyFormBase.udat_, and the drawing helpers add one text line per call to the Graphics
 * log_, which the host's draw command prints.
 */
using System;
using System.Collections.Generic;
using System.IO;
using bririlin.unity;
using bririlin.unity.audio;
using bririlin.unity.surface;
using bririlin.unity.ui;
using data;
using form;
using game;
using kfw;

namespace main
{
	/// <summary>
	/// The master data, the screens' shared helpers (events, popups, sound, money, drawing) and the
	/// game's forms and camera.
	/// </summary>
	public class AppData
	{
		/// <summary>
		/// Indexed by label id, not by file order; ids with no softlabel line hold empty strings.
		/// It is static, so the last LoadMaster call sets it for every AppData.
		/// </summary>
		public static string[] softLabels_ = new string[0];

		/// <summary>
		/// Public arrays of one element type each: Program.Resolve finds the field whose type is
		/// the array of the requested type and indexes it, so an index in an 'open' command counts
		/// the records of that kind in file order.
		/// </summary>
		public GuestData[] guestData_;
		public ItemData[] itemData_;
		public BaseGameData[] baseGameData_;
		public ActivityData[] activityData_;
		public TMData[] tmData_;
		public TMBonusData[] tmBonusData_;
		public HscData[] hscData_;
		public RankUpTerm[] rankUpTerm_;
		public SpCornerData[] spCornerData_;
		public ActChara[] actChara_;
		public int[][] faceData_;
		// The records of a new shop: the games it owns and the machines it places, by base game.
		public int[][] startGames_;

		public SaveData save_ = new SaveData();
		public ResCom resCom_ = new ResCom();
		public Camera camera = new Camera();
		public GameForm frmGame_ = new GameForm();
		public TitleForm frmTitle_ = new TitleForm();

		/// <summary>Reads data/master.txt: one record a line, kind first, '#' starts a comment.</summary>
		public void LoadMaster( string path )
		{
			List<GuestData> g = new List<GuestData>(); List<ItemData> it = new List<ItemData>(); List<BaseGameData> bg = new List<BaseGameData>();
			List<ActivityData> ac = new List<ActivityData>(); List<TMData> tm = new List<TMData>(); List<TMBonusData> tb = new List<TMBonusData>();
			List<HscData> hs = new List<HscData>(); List<RankUpTerm> ru = new List<RankUpTerm>(); List<SpCornerData> sp = new List<SpCornerData>();
			List<ActChara> ch = new List<ActChara>(); List<int[]> fc = new List<int[]>(); List<int[]> sg = new List<int[]>();
			List<string> sl = new List<string>();
			foreach ( string line in File.ReadAllLines( path ) )
			{
				// Everything from the first '#' is dropped and the rest trimmed: "item,3,4 # note"
				// becomes "item,3,4", so no field can hold '#'.
				string l = line.Split( '#' )[0].Trim();
				if ( l.Length == 0 )
				{
					continue;
				}
				string[] a = l.Split( ',' );
				// The fields after the kind, each left untrimmed: "item,3,4" gives {"3","4"}. A
				// line that is only a kind, with no comma, makes Substring throw
				// ArgumentOutOfRangeException.
				string[] f = l.Substring( a[0].Length + 1 ).Split( ',' );
				// A kind that matches no case is skipped without notice.
				switch ( a[0] )
				{
				case "guest": g.Add( new GuestData( f ) ); break;
				case "item": it.Add( new ItemData( f ) ); break;
				case "basegame": bg.Add( new BaseGameData( f ) ); break;
				case "activity": ac.Add( new ActivityData( f ) ); break;
				case "tm": tm.Add( new TMData( f ) ); break;
				case "tmbonus": tb.Add( new TMBonusData( f ) ); break;
				case "hsc": hs.Add( new HscData( f ) ); break;
				case "rankup": ru.Add( new RankUpTerm( f ) ); break;
				case "corner": sp.Add( new SpCornerData( f ) ); break;
				case "actchara": ch.Add( new ActChara( f ) ); break;
				// int.Parse throws FormatException on a field that is not a number, which ends the
				// load.
				case "face": fc.Add( Array.ConvertAll( f, int.Parse ) ); break;
				case "startgame": sg.Add( Array.ConvertAll( f, int.Parse ) ); break;
				// "softlabel,5,Back" pads the list to six entries and sets entry 5; a later line
				// with the same id overwrites it, and a comma inside the label cuts it short at
				// f[1].
				case "softlabel":
					int id = int.Parse( f[0] );
					while ( sl.Count <= id )
					{
						sl.Add( string.Empty );
					}
					sl[id] = f[1];
					break;
				}
			}
			// The fields are assigned only after the whole file is parsed, so a load that throws
			// leaves the earlier arrays as they were.
			guestData_ = g.ToArray(); itemData_ = it.ToArray(); baseGameData_ = bg.ToArray();
			activityData_ = ac.ToArray(); tmData_ = tm.ToArray(); tmBonusData_ = tb.ToArray();
			hscData_ = hs.ToArray(); rankUpTerm_ = ru.ToArray(); spCornerData_ = sp.ToArray();
			actChara_ = ch.ToArray(); faceData_ = fc.ToArray(); startGames_ = sg.ToArray();
			softLabels_ = sl.ToArray();
		}

		/// <summary>
		/// Read on each use, so the helpers below need MyFormBase.udat_ to be set first;
		/// Program.Start constructs the UserData right after LoadMaster.
		/// </summary>
		private UserData User { get { return MyFormBase.udat_; } }

		public static int ClampMax( int value, int max ) { return Math.Min( value, max ); }
		public static int ClampMin( int value, int min ) { return Math.Max( value, min ); }

		public bool Push( Form f ) { return MyFormBase.formMan_.Push( f ); }

		public bool IsPushSoftLabel( int id ) { return MyFormBase.canvas_.softKey_ == id; }

		public void PlaySe( int id ) { Sound.Play( "se", id ); }
		public void PlayJingle( int id ) { Sound.Play( "jingle", id ); }
		public void PlayBgmMain() { Sound.Play( "bgm main", 0 ); }

		public bool CheckAlreadyEvent( int id ) { return User.alreadyEvent_.Contains( id ); }

		/// <summary>Marks the event as seen and opens its message form, which it returns.</summary>
		public SubForm ExecEvent( int id, string text = null, string text2 = null )
		{
			// The id is recorded before the form is pushed, so CheckAlreadyEvent reports true at
			// once; the tests read alreadyEvent_ to see which check fired.
			User.alreadyEvent_.Add( id );
			SubForm sub = new SubForm( 110 );
			sub.value1_ = id;
			sub.eventText_ = new string[] { text, text2 };
			// ExecEvent(7, "a") logs: event 7 "a"; a null text adds nothing to the line.
			Player.Log( "event " + id + ( text != null ? " \"" + text + "\"" : "" ) + ( text2 != null ? " \"" + text2 + "\"" : "" ) );
			Push( sub );
			return sub;
		}

		public void ExecuteScript( string script, bool b, string name, object arg, int a1, int a2, int a3 )
		{
			event1.ScriptRunner.Run( script, name );
		}

		public void AddPopupMessage( int kind, string text )
		{
			// Only logged: kind 18 with "満足ﾎﾟｲﾝﾄ\t20" gives the line popup 18 "満足ﾎﾟｲﾝﾄ\t20" that
			// the activity tests look for.
			Player.Log( "popup " + kind + ( text != null ? " \"" + text + "\"" : "" ) );
		}

		/// <summary>
		/// Only compares and deducts nothing; a price equal to the money held counts as payable.
		/// </summary>
		public bool ChPayMoney( int money ) { return User.money_ >= money; }

		public void AddMoney( int money, int kind )
		{
			User.money_ += money;
		}

		public void SubMoney( int money, int kind )
		{
			// There is no check here, so money_ goes below zero unless ChPayMoney was tested
			// first.
			User.money_ -= money;
		}

		// Drawing helpers: numbers, money and marks as the screen shows them.
		public void DrawWindow( Graphics g, int w, int h, int kind, string title )
		{
			g.log_.Add( "window " + w + "x" + h + " \"" + title + "\"" );
		}

		public void DrawBox( Graphics g, int x1, int y1, int x2, int y2 )
		{
			g.log_.Add( "box " + x1 + "," + y1 + " " + x2 + "," + y2 );
		}

		public void DrawSeb( Graphics g, int x, int y, Sprite seb, Image img, int frame )
		{
			seb.Draw( g, x, y, new Image[] { img } );
		}

		public void DrawNumImage( Graphics g, int set, int value, int x, int y, int anchor, int digits )
		{
			g.log_.Add( "number " + value + " " + x + "," + y + " set " + set );
		}

		/// <summary>
		/// Each wrapper writes the number line and then its mark line: Draw_money(g, 4, 8, 500, 1)
		/// adds "number 500 4,8 set 1" and then "mark money".
		/// </summary>
		public void Draw_money( Graphics g, int x, int y, int value, int set ) { DrawNumImage( g, set, value, x, y, 0, 0 ); g.log_.Add( "mark money" ); }
		public void Draw_count2( Graphics g, int x, int y, int value, int set ) { DrawNumImage( g, set, value, x, y, 0, 0 ); }
		public void Draw_parsent( Graphics g, int x, int y, int value, int set, int digits ) { DrawNumImage( g, set, value, x, y, 0, digits ); g.log_.Add( "mark %" ); }
		public void Draw_plusMoney( Graphics g, int x, int y, int value, int set, int digits ) { DrawNumImage( g, set, value, x, y, 0, digits ); g.log_.Add( "mark +money" ); }
		public void Draw_plusValue( Graphics g, int x, int y, int value, int set, int digits ) { DrawNumImage( g, set, value, x, y, 0, digits ); g.log_.Add( "mark +" ); }
		public void Draw_medalValue( Graphics g, int x, int y, int value, int set, int digits ) { DrawNumImage( g, set, value, x, y, 0, digits ); g.log_.Add( "mark medal" ); }

		public void Draw_divValue( Graphics g, int x, int y, int value, int max, int set, int kind )
		{
			// Draw_divValue(g, 0, 0, 3, 10, 1, k) adds "number 3/10 0,0 set 1".
			g.log_.Add( "number " + value + "/" + max + " " + x + "," + y + " set " + set );
		}

		public void DrawVerticalScroll2( Graphics g, int x, int y, int w, int h, int scroll, int max, int rows )
		{
			g.log_.Add( "scroll " + scroll + " of " + max + " rows " + rows );
		}
	}
}
