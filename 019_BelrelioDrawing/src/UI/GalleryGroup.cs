/*
 * Holds a titled, observable set of gallery items, which can be flagged as the group of recent
 * items.
 */
using System.Collections.ObjectModel;

namespace Belrelio.Drawing.UI
{
    public class GalleryGroup
    {
        private ObservableCollection<GalleryItem> items = new ObservableCollection<GalleryItem>();

        public string Title
        {
            get;
            set;
        }

        /// <summary>
        /// This property has only a getter, so callers change the contents but never replace the
        /// collection.
        /// </summary>
        public ObservableCollection<GalleryItem> Items { get { return items; } }

        public bool IsRecentItemsGroup
        {
            get;
            set;
        }
    }
}
