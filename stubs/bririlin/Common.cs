// Stand-ins for the porting framework's common part: the build configuration, bit helpers and the
// language setting of the device.
namespace bririlin.common.cfg
{
	public static class Config
	{
		// A release build: the debug commands are off.
		public static bool DEBUG_CMD = false;
	}
}

namespace bririlin.common
{
	public static class BitUtil
	{
		public static bool Check( int value, int bit ) { return ( value & bit ) != 0; }
	}
}

namespace bririlin.unity.util
{
	public static class Language
	{
		// Set by the host from --lang.
		public static string code_ = "ja-JP";

		public static string GetLanguageCode() { return code_; }
	}
}
