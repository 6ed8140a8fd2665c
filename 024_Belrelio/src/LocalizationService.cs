/*
 * Keeps a flat dictionary of localized strings, filled from an XML document or by direct calls and
 * read through GetString or the indexer. Load expects a Localization root containing Section
 * elements with ident attributes. Each Section holds String elements whose text becomes the value.
 * Helper methods rewrite stored entries in place, and Update raises one indexer change
 * notification so bound consumers re-read their keys after edits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Belrelio
{
    public class LocalizationService : Observable
    {
        static LocalizationService()
        {
        }

        ///<summary>A global instance of the LocalizationService with which strings can be obtained. You can create instances of this class and set this property to generate a strings for specific project</summary>
        public static LocalizationService Current { get; set; }

        /// <summary>
        /// Keys are section + "_" + name, so section Main and string Title are stored under
        /// "Main_Title". Pairs that concatenate the same, such as "A_B"/"C" and "A"/"B_C", share
        /// one entry.
        /// </summary>
        Dictionary<string, string> strings = new Dictionary<string, string>();

        /// <summary>
        /// Without clear, loaded entries are merged in and overwrite existing keys of the same
        /// name.
        /// </summary>
        public void Load(Stream stream, bool clear = false)
        {
            if (clear)
            {
                strings.Clear();
            }

            var reader = XmlReader.Create(stream, new XmlReaderSettings()
            {
                DtdProcessing = DtdProcessing.Ignore,
                IgnoreWhitespace = true,
                IgnoreComments = true,
                IgnoreProcessingInstructions = true,
                ConformanceLevel = ConformanceLevel.Auto,
            });

            Read(reader);
        }

        /// <summary>
        /// "Item[]" is the conventional property name for indexer values, so this single
        /// notification covers every key.
        /// </summary>
        public void Update()
        {
            RaisePropertyChanged("Item[]");
        }

        string GetAttribute(XmlReader reader, string attributeName)
        {
            return reader.GetAttribute(attributeName) ?? "";
        }

        /// <summary>
        /// Skips to the first element and throws FormatException unless it is named Localization.
        /// </summary>
        void Read(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                    break;
            }

            if (reader.Name != "Localization")
                throw new FormatException("Root element must have name 'Localization'");

            // The outer loop ends at the next node named Localization, normally the root's end
            // tag. The inner loop ends at the next node named Section, normally that section's end
            // tag.
            while (reader.Read() && reader.Name != "Localization")
            {
                if (reader.Name == "Section" && reader.NodeType == XmlNodeType.Element)
                {
                    // A missing ident attribute gives null, which concatenation treats as empty,
                    // so the key becomes "_" plus the string name.
                    var sectionName = reader.GetAttribute("ident");
                    while (reader.Read() && reader.Name != "Section")
                    {
                        if (reader.Name == "String" && reader.NodeType == XmlNodeType.Element)
                        {
                            var stringName = reader.GetAttribute("ident");
                            // The value is taken from the node right after the start tag, so the
                            // text must sit directly inside String. An empty element records the
                            // following node's Value instead.
                            reader.Read();
                            var value = reader.Value;

                            strings[sectionName + "_" + stringName] = value;
                        }
                    }
                }
            }
        }

        public void AddString(string sectionName, string stringName, string value)
        {
            strings[sectionName + "_" + stringName] = value;
        }

        ///<summary>Format an existed loclized string.</summary>
        public void UpdateString(string sectionName, string stringName, string format)
        {
            // The stored value becomes argument {0}, so the format "{0}:" turns "Name" into
            // "Name:". A missing key throws KeyNotFoundException.
            strings[sectionName + "_" + stringName] = string.Format(format, strings[sectionName + "_" + stringName]);
        }

        public void AppendTooltip(string sectionName, string stringName, string text)
        {
            // For example, "Save" with text "Ctrl+S" becomes "Save (Ctrl+S)". The key must already
            // exist, or the lookup throws.
            strings[sectionName + "_" + stringName] = strings[sectionName + "_" + stringName] + " (" + text + ")";
        }

        public void CreateTooltip(string sectionName, string stringName, string tooltip)
        {
            // Writes a separate key ending in "Tooltip", for example Main_SaveTooltip from
            // Main_Save, and leaves the source entry unchanged. The source key must exist.
            if (string.IsNullOrEmpty(tooltip))
                strings[sectionName + "_" + stringName + "Tooltip"] = strings[sectionName + "_" + stringName];
            else
                strings[sectionName + "_" + stringName + "Tooltip"] = strings[sectionName + "_" + stringName] + " (" + tooltip + ")";
        }

        ///<summary>This method same as indexer but has more convenienly syntax</summary>
        public string GetString(string sectionName, string stringName, string defaultValue)
        {
            var value = defaultValue;
            // TryGetValue overwrites value on a miss, hence the explicit fallback to defaultValue.
            if (strings.TryGetValue(sectionName + "_" + stringName, out value))
                return value;
            else
                return defaultValue;
        }

        /// <summary>
        /// A missing key returns the key itself, so an untranslated entry shows its raw key instead
        /// of failing.
        /// </summary>
        public string this[string key]
        {
            get
            {
                string value = "";
                if (strings.TryGetValue(key, out value))
                    return value;
                else
                    return key;
            }
        }
    }
}
