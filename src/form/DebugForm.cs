namespace form
{
	/// <summary>The debug menu of a debug build; a release build (Config.DEBUG_CMD false) never opens it.</summary>
	public class DebugForm : MyFormBase
	{
	}
}
