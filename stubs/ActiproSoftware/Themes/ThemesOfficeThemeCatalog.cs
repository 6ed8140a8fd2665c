// Stand-in for ActiproSoftware.Windows.Themes.ThemesOfficeThemeCatalog: the Office themes catalog (no styles here).
namespace ActiproSoftware.Windows.Themes
{
	public class ThemesOfficeThemeCatalog
	{
	}
}
