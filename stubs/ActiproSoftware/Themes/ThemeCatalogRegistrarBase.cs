// Stand-in for ActiproSoftware.Windows.Themes.ThemeCatalogRegistrarBase<T>: registers a theme catalog once.
namespace ActiproSoftware.Windows.Themes
{
	public abstract class ThemeCatalogRegistrarBase<T> where T : new()
	{
		private static T catalog;

		public static void Register()
		{
			if (catalog == null)
				catalog = new T();
		}
	}
}
