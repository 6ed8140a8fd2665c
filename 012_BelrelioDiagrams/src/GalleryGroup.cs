/*
 * Data classes for a gallery of starting documents. An item carries a title, a preview, a grid
 * size and a colour, and either points to a file URL or builds its document through a delegate.
 * Groups collect items under a title and can be flagged as the recent-items group.
 */
using System;
using System.Collections.Generic;

namespace Belrelio.Diagrams
{
	public abstract class GalleryItem
	{
		public GalleryItem()
		{
			// Color is "Black" unless a caller sets another value.
			Color = "Black";
		}
		public string Title { get; set; }

		public string PreviewUrl { get; set; }

		public int Rows { get; set; }

		public int Columns { get; set; }

		public string Color { get; set; }
	}

    /// <summary>
    /// Does not derive from GalleryItem, so it cannot be placed in a GalleryGroup's Items list.
    /// </summary>
    public class RecentGalleryItem
    {
        public string Title { get; set; }

        public string FileUrl {get;set;}
    }

	public class FileGalleryItem: GalleryItem
	{
		public string FileUrl { get; set; }
	}

    public class CodeGalleryItem: GalleryItem
    {
        public Func<Document> CreateDocument { get; set; }
    }

	public class GalleryGroup
	{
		/// <summary>
		/// Created once with no setter; callers fill the group by adding to this list in place.
		/// </summary>
		private List<GalleryItem> items = new List<GalleryItem>();

		public string Title { get; set; }

		public List<GalleryItem> Items 
		{ 
			get { return items; }
		}
		public bool IsRecentItemsGroup { get; set; }
	}
}
