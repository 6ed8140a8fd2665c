/*
 * A prototype-based toolbox item that also stores a preview as raw bytes alongside its serialized
 * prototype.
 */
using Belrelio.Serialization;

namespace Belrelio.Drawing
{
    [StoredClass("Drawing.CustomToolboxItem")]
    public class CustomToolboxItem : PrototypeToolboxItem
    {
        public CustomToolboxItem()
        { }

        [StoredProperty]
        public byte[] Preview { get; set; }
    }
}
