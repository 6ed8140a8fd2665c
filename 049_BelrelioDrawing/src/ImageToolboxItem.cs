/*
 * Creates elements from a prototype. If the first created object is a picture element, it is
 * filled with an image fetched by ImageName through IImageLoaderService. A placeholder image shows
 * until the load reports back. On success the loaded data replaces it and the element's box is
 * reshaped to the image's proportions; on failure an error image is shown. Change tracking is
 * suppressed while either outcome is applied.
 */
using System.Collections.Generic;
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
            // Only the first created object is considered. Other objects, or a first object that
            // is not an IPictureElement, are returned untouched.
            var data = base.Create(container);
            IImageLoaderService imageLoaderService = container.Resolve<IImageLoaderService>();
            IPictureElement picture = data[0] as IPictureElement;
            if (picture != null)
            {
                picture.ImageStream = ResourceHelper.LoadBytes(typeof(ImageToolboxItem).Assembly, "Resources/Images/ImageLoading.png");
                // Two callbacks are passed: the first receives the loaded image data, the second
                // the failure.
                imageLoaderService.LoadImage(ImageName).Do(res =>
                {
                    // Применяем размеры картинки к элементу. При этом выключаем трекинг,
                    // так как нам это не нужно - на создание элемента мы всё равно подписаться не успеваем.
                    var chTracker = container.Resolve<ChangeTracker>();
                    chTracker.SupressTracking();
                    try
                    {
                        picture.ImageStream = res;
                        SizeCorrection(container, picture);
                    }
                    finally
                    {
                        chTracker.ResumeTracking();
                    }
                },
                exc =>
                {
                    // Shows the bundled error image, again without recording the change.
                    var chTracker = container.Resolve<ChangeTracker>();
                    chTracker.SupressTracking();
                    picture.ImageStream = ResourceHelper.LoadBytes(typeof(ImageToolboxItem).Assembly, "Resources/Images/ImageLoadingError.png");
                    chTracker.ResumeTracking();
                });
            }
            return data;
        }

        /// <summary>
        /// Keeps the element's center. For a tall image it keeps the box height and derives the
        /// width; otherwise it keeps the width and derives the height, so the box takes the image's
        /// aspect ratio.
        /// </summary>
        private void SizeCorrection(IContainer container, IPictureElement picture)
        {
            var imageElement = picture as IDrawingElement;
            if (imageElement != null)
            {
                Vector2D imageSizes = (new ImageAnalyzerProvider()).GetImageSize(new ImageData(picture.ImageStream));
                Rectangle2D currentRect = imageElement.GetBoundingBox();
                Vector2D currentSizes = currentRect.Size;
                // Example: a 200×100 image with a 50×50 box takes the else branch, so the height
                // becomes 50·100/200 = 25. The box is then 50×25, and its origin is the old center
                // minus (25, 12.5).
                if (imageSizes.X < imageSizes.Y)
                    currentSizes.X = currentSizes.Y * imageSizes.X / imageSizes.Y;
                else
                    currentSizes.Y = currentSizes.X * imageSizes.Y / imageSizes.X;
                Vector2D currentCenter = imageElement.GetBoundingBox().Center;
                Vector2D newOrigin = currentCenter - currentSizes / 2;
                ITransformer transformer = container.Resolve<ITransformer>(imageElement);
                transformer.SetLogicalBounds(new LogicalBounds(newOrigin, currentSizes, 0));
            }
        }
    }
}
