/*
 * At startup, registers the Office theme catalog, selects the MetroWhiteRoyal theme with native
 * theming on, then loads a localization service from an embedded XML resource, hands it to the
 * animator environment and installs it as the shared current instance.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows;
using ActiproSoftware.Windows.Themes;

namespace Animator
{
    public partial class App : System.Windows.Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // The catalog is registered before CurrentTheme is set so the named theme can be
            // found.
            ThemeCatalogRegistrarBase<ThemesOfficeThemeCatalog>.Register();
            ThemeManager.CurrentTheme = "MetroWhiteRoyal";
            ThemeManager.AreNativeThemesEnabled = true;

            LoadLocalization();
        }

        private void LoadLocalization()
        {
            // Loading happens only while no current service exists, so an existing one is never
            // replaced.
            if (Belrelio.LocalizationService.Current == null)
            {
                var localization = new Belrelio.LocalizationService();
                var fallbackLocalizationUri = new Uri($"Localizations/English.xml", UriKind.Relative);

                bool useFallback = false;

                string cultureName = CultureInfo.CurrentCulture.Name.ToLower();

                var si = GetResourceStream(new Uri($"Localizations/English.xml", UriKind.Relative));
                localization.Load(si.Stream, false);

                if (useFallback)
                {
                    var si2 = GetResourceStream(fallbackLocalizationUri);
                    localization.Load(si2.Stream, false);
                }

                // The environment gets the service before it is published as Current.
                Belrelio.Animations.UI.AnimatorEnvironment.UpdateLocalization(localization);

                Belrelio.LocalizationService.Current = localization;
            }
        }
    }
}
