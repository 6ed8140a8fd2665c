/*
 * Fetches a named string from a section and accepts a default value.
 */
namespace Belrelio
{
    public interface ILocalizationProvider
    {
        string GetString(string sectionName, string stringName, string defaultValue);
    }
}
