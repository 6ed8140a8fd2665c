/*
 * A keyed collection of property data indexed by StoredName. Adding two items with the same
 * StoredName throws ArgumentException.
 */
using System.Collections.ObjectModel;

namespace Belrelio.Serialization
{
    public class PropertyDataCollection: KeyedCollection<string,IPropertyData>
    {

        protected override string GetKeyForItem(IPropertyData item)
        {
            return item.StoredName;
        }
    }
}
