// Stand-in for Android's android.content.ClipData and ClipDescription (Mono.Android's Android.Content.ClipData,
// ClipDescription): a labelled clip with MIME types and text items.
using System.Collections.Generic;
using System.Linq;

namespace Android.Content
{
    public class ClipData : Java.Lang.Object
    {
        readonly List<Item> items = new List<Item>();

        public ClipData(ClipDescription description, Item item)
        {
            Description = description;
            items.Add(item);
        }

        public ClipDescription Description { get; private set; }

        public Item GetItemAt(int index)
        {
            return items[index];
        }

        public static ClipData NewPlainText(string label, string text)
        {
            return new ClipData(new ClipDescription(label, new[] { "text/plain" }), new Item(text));
        }

        public class Item : Java.Lang.Object
        {
            public Item(string text)
            {
                Text = text;
            }

            public string Text { get; private set; }
        }
    }

    public class ClipDescription : Java.Lang.Object
    {
        readonly string[] mimeTypes;

        public ClipDescription(string label, string[] mimeTypes)
        {
            Label = label;
            this.mimeTypes = mimeTypes;
        }

        public string Label { get; private set; }

        /// <summary>
        /// True when the clip holds the type; a type of the clip ending in "/*" takes any subtype.
        /// </summary>
        public bool HasMimeType(string mimeType)
        {
            return mimeTypes.Any(m => m == mimeType || (m.EndsWith("/*") && mimeType.StartsWith(m.Substring(0, m.Length - 1))));
        }
    }
}
