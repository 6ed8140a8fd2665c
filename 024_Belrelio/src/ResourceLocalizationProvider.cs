/*
 * Fetches localized text from a WPF ResourceDictionary whose keys carry a "loc_" prefix, while the
 * section lookup builds its key and falls back to a default.
 */
using System.Windows;

namespace Belrelio
{
    public class ResourceLocalizationProvider : ILocalizationProvider
    {
        public ResourceLocalizationProvider( ResourceDictionary dictionary )
        {
            Dictionary = dictionary;
        }
        private ResourceDictionary Dictionary { get; set; }

        public string GetString( string key )
        {
            // A non-string entry makes the cast throw.
            return (string)Dictionary[ "loc_" + key ];
        }
        public string GetString( string sectionName, string stringName, string defaultValue )
        {
            // For example, "Menu" and "Open" check "loc_Menu_Open", and GetString adds the prefix
            // itself.
            return Dictionary.Contains( "loc_" + sectionName + "_" + stringName ) ? GetString( sectionName + "_" + stringName ) : defaultValue;
        }
        public string this[ string key ] { get { return GetString( key ); } }
    }
}
