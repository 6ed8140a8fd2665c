/*
 * Lets a Gallery's owner adjust each button after it is built. For every container the gallery
 * prepares that is a GalleryButton, the PrepareItem event is raised with that button and the data
 * item it will show.
 */
namespace Belrelio.Drawing.UI
{
    using System;
    using System.Windows;
    using Divelements.SandRibbon;

    public class PrepareGalleryItemEventArgs : EventArgs
    {
        public PrepareGalleryItemEventArgs(GalleryButton button, object dataItem)
        {
            Button = button;
            DataItem = dataItem;
        }

        public GalleryButton Button { get; private set; }

        public object DataItem { get; private set; }
    }

    public class FixedGallery : Gallery
    {
        public event EventHandler<PrepareGalleryItemEventArgs> PrepareItem;

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            // The base call runs first, so handlers see the container as the base class prepared
            // it.
            base.PrepareContainerForItemOverride(element, item);
            var galleryButton = element as GalleryButton;
            // Containers of other types are skipped, and nothing is raised when no handler is
            // attached.
            if (galleryButton != null && PrepareItem != null)
            {
                PrepareItem(this, new PrepareGalleryItemEventArgs(galleryButton, item));
            }
        }
    }
}
