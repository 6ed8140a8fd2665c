using System;

namespace Belrelio
{
    /// <summary>
    /// A localized string that a binding can follow: Value is read again when the language changes.
    /// </summary>
    public class LocalizationData : Observable
    {
        public LocalizationData(string section, string key, string defaultValue)
        {
            Section = section;
            Key = key;
            Default = defaultValue;
            LocalizationManager.Instance.LanguageChanged += OnLanguageChanged;
        }

        public string Section { get; private set; }

        public string Key { get; private set; }

        public string Default { get; private set; }

        public string Value
        {
            get { return LocalizationManager.GetString(Section, Key, Default); }
        }

        void OnLanguageChanged(object sender, EventArgs e)
        {
            RaisePropertyChanged("Value");
        }
    }
}
