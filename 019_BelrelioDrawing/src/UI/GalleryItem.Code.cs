/*
 * A gallery item that produces its document of type T by calling a stored factory delegate.
 */
using System;

namespace Belrelio.Drawing.UI
{
    public class CodeGalleryItem<T> : GalleryItem where T : class
    {
        public Func<T> CreateDocument
        {
            get;
            set;
        }
    }
}
