using System.Collections.ObjectModel;
namespace Belrelio.Serialization
{
    /// <summary>
    /// Represents collection of storable properties which uses their name as key
    /// </summary>
	[ExcludeDocumentation]
    public class PropertyDataCollection : KeyedCollection<string, IPropertyData>
    {
        protected override string GetKeyForItem(IPropertyData item)
        {
            // The stored name is the key, so two items with the same stored name cannot both be
            // added; the second add throws.
            return item.StoredName;
        }
    }
}
