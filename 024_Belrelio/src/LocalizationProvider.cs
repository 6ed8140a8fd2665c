/*
 * Keeps localization files grouped by lower-cased culture name and answers string lookups for the
 * current culture of LocalizationManager. Files registered later for the same culture take
 * priority, because GetString searches each list from the end. A lookup that finds nothing returns
 * the caller's default and records the string name in missingStrings.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Belrelio
{
    public class LocalizationProvider : ILocalizationProvider
    {
        public void Register(Stream stream)
        {
            this.Register(new LocalizationFile(stream));
        }

        public void Register(LocalizationFile file)
        {
            string culture = file.Culture.ToLower();
            if (!this.files.ContainsKey(culture))
            {
                this.files[culture] = new List<LocalizationFile>();
            }

            this.files[culture].Add(file);
        }

        public string GetString(string sectionName, string stringName, string defaultValue)
        {
            CultureInfo culture = LocalizationManager.Instance.CurrentCulture;
            string c = culture.Name.ToLower();
            if (!this.files.ContainsKey(c))
            {
                // If the full culture has no files, fall back to its first two letters, e.g.
                // "de-at" becomes "de"; a name of two letters or fewer is left as is, and with no
                // match either way the default is returned.
                if (c.Length > 2)
                {
                    c = c.Substring(0, 2);
                }
            }
            if (!this.files.ContainsKey(c))
            {
                return defaultValue;
            }

            List<LocalizationFile> fileStack = this.files[c];

            // Searching from the end makes the most recently registered file win for any string it
            // contains.
            for (int i = fileStack.Count - 1; i >= 0; --i)
            {
                if (fileStack[i].ContainsString(sectionName, stringName))
                {
                    return UnescapeNewLines(fileStack[i].GetString(sectionName, stringName, defaultValue));
                }               
            }

            if (!this.missingStrings.Contains(stringName))
            {
                this.missingStrings.Add(stringName);               
            }

            return defaultValue;
        }

        private string UnescapeNewLines(string value)
        {
            return value.Replace("\\n", "\n");
        }

        private readonly Dictionary<string, List<LocalizationFile>> files = new Dictionary<string, List<LocalizationFile>>();

        private System.Collections.Generic.HashSet<string> missingStrings = new System.Collections.Generic.HashSet<string>();
    }
}
