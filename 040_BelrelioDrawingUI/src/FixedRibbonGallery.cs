/*
 * Gives a RibbonGallery the same PrepareItem event as FixedGallery. After base preparation, each
 * GalleryButton container and its data item go to any attached handlers, and other containers are
 * skipped.
 */
namespace Belrelio.Drawing.UI
{
    using System;
    using System.Windows;
    using Divelements.SandRibbon;

    public class FixedRibbonGallery : RibbonGallery
    {
        public event EventHandler<PrepareGalleryItemEventArgs> PrepareItem;

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            var galleryButton = element as GalleryButton;
            if (galleryButton != null && PrepareItem != null)
            {
                PrepareItem(this, new PrepareGalleryItemEventArgs(galleryButton, item));
            }
        }
    }
}
