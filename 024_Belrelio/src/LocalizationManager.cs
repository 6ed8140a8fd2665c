/*
 * A single, lazily created instance serves as the localization entry point. It reads and writes
 * the UI culture of the calling thread and raises LanguageChanged when that culture is set to a
 * different value or when RefreshCulture is called. GetString asks the provider, which is created
 * on first use as LocalizationProvider unless another was assigned, and falls back to the default
 * value when the provider returns null.
 */
using System;
using System.Text;
using System.Windows;
using System.Globalization;
using System.Threading;

namespace Belrelio
{
    public class LocalizationManager
    {
        static LocalizationManager localizationManager;

        public event EventHandler LanguageChanged;

        public System.Globalization.CultureInfo CurrentCulture
        {
            get
            {
                // The culture belongs to the current thread, so another thread can read a
                // different value.
                return Thread.CurrentThread.CurrentUICulture;
            }
            set
            {
                if (value != Thread.CurrentThread.CurrentUICulture)
                {
                    Thread.CurrentThread.CurrentUICulture = value;
                    OnLanguageChanged();
                }
            }
        }

        public void RefreshCulture()
        {
            OnLanguageChanged();
        }

        public static LocalizationManager Instance
        {
            get
            {
                if (localizationManager == null)
                {
                    localizationManager = new LocalizationManager();
                }
                return localizationManager;
            }
        }

        ILocalizationProvider localizationProvider;
        public ILocalizationProvider LocalizationProvider
        {
            get
            {
                if (localizationProvider == null)
                {
                    localizationProvider = new LocalizationProvider();
                }
                return localizationProvider;
            }
            set
            {
                // Assigning null makes the next read create a fresh LocalizationProvider.
                localizationProvider = value;
            }
        }

        private void OnLanguageChanged()
        {
            // Copying the event to a local keeps it from becoming null between the check and the
            // call if a handler unsubscribes.
            var ev = LanguageChanged;
            if (ev != null)
            {
                ev(this, EventArgs.Empty);
            }
        }

        public static string GetString(string sectionName, string stringName, string defaultValue)
        {
            if (Instance.LocalizationProvider != null)
            {
                var result = Instance.LocalizationProvider.GetString(sectionName, stringName, defaultValue);
                if (result != null) return result;
            }
            return defaultValue;
        }


    }
}
