namespace panel
{
	/// <summary>The game's text entry: a title, the text it starts with and a length limit.</summary>
	public class MainPanel : kfw.panel.MainPanel
	{
		public MainPanel( string title, string text, int maxLength ) : base( title, text, maxLength )
		{
		}
	}
}
