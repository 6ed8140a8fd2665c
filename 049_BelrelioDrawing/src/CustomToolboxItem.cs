/*
 * Toolbox entry type stored under a fixed name, adding a stored byte-array preview.
 */
using Belrelio;
using Belrelio.Serialization;

namespace Belrelio.Drawing
{
    [StoredClass("Drawing.CustomToolboxItem")]
    public class CustomToolboxItem : PrototypeToolboxItem
    {
        public CustomToolboxItem()
        {
        }

        [StoredProperty]
        public byte[] Preview { get; set; }
    }
}
