/*
 * A serializable container for copied drawing elements; the static InternalClipboard string is the
 * text that InternalClipboardProvider reads and writes.
 */
namespace Belrelio.Drawing
{
    using System.Collections.Generic;
    using Belrelio.Serialization;

    [StoredClass("ClipboardData")]
    public class ClipboardData
    {
        private List<IDrawingElement> elements = new List<IDrawingElement>();

        public static string InternalClipboard { get; set; }

        [StoredProperty]
        public List<IDrawingElement> Elements
        {
            get { return this.elements; }
        }
    }
}
