/*
 * Places a picture by cloning the prototype, then loads a PNG named after ImageName in the
 * background and reshapes the picture's bounds to the image's aspect ratio while change tracking
 * is suspended. Create returns before the image arrives, so callers get the element first, still
 * holding whatever image the prototype carried.
 */
using System;
using System.Collections.Generic;
using Belrelio.Serialization;

namespace Belrelio.Drawing
{
    public class ImageToolboxItem : PrototypeToolboxItem
    {
        public ImageToolboxItem(string caption, object prototype, string imageName)
            : base(caption, prototype)
        {
            ImageName = imageName;
        }

        public string ImageName { get; private set; }

        public override IList<object> Create(IContainer container)
        {
            var result = base.Create(container);
            var loader = container.Resolve<IImageLoaderService>();
            // Only the first created object is checked, and LoadImage is started without being
            // awaited.
            if (result[0] is IPictureElement)
                LoadImage(loader, result[0] as IPictureElement, container);
            
            return result;
        }

        private async void LoadImage(IImageLoaderService loader, IPictureElement picture, IContainer container) 
        {
            var tracker = container.Resolve<ChangeTracker>();
            var data = await loader.LoadImage(ImageName + ".png");
            // The finally block resumes tracking even if setting the stream or resizing throws.
            tracker.SupressTracking();
            try
            {
                picture.ImageStream = data;
                SizeCorrection(container, picture);
            }
            finally
            {
                tracker.ResumeTracking();
            }
        }

        private void SizeCorrection(IContainer container, IPictureElement picture)
        {
            var element = picture as IDrawingElement;
            if (element != null)
            {
                var analyzer = new ImageAnalyzerProvider();
                Vector2D imageSize = analyzer.GetImageSize(new ImageData(picture.ImageStream));
                Rectangle2D bounds = element.GetBoundingBox();
                var size = bounds.Size;
                
                // Keeps the current height for a taller image and the current width otherwise.
                // Example: 100x100 bounds and a 200x400 image give a width of 100*200/400 = 50, so
                // the size becomes 50x100.
                if (imageSize.X < imageSize.Y)
                    size.X = size.Y * imageSize.X / imageSize.Y;
                else
                    size.Y = size.X * imageSize.Y / imageSize.X;

                // Recentres the new size on the old centre, and the rotation passed is 0.
                var newBounds = element.GetBoundingBox().Center - size / 2;
                container.Resolve<ITransformer>(element).SetLogicalBounds(new LogicalBounds(newBounds, size, 0));
            }
        }
    }
}
