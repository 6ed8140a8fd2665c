// Stand-in for ActiproSoftware.Windows.Themes.ThemeManager: holds the theme name and the native-themes switch.
namespace ActiproSoftware.Windows.Themes
{
	public static class ThemeManager
	{
		public static string CurrentTheme { get; set; }

		public static bool AreNativeThemesEnabled { get; set; }
	}
}
