/*
 * Toolbox item that creates a picture block showing a placeholder image and then fills it with an
 * image downloaded in the background. The image comes either from a caller-supplied download
 * delegate or from an HTTP GET of a URL. A failed load switches the block to an error image. Both
 * placeholder images are read from application resources on first use and cached in static fields.
 */
namespace Belrelio.Diagrams.UI
{
    using Belrelio;
    using Belrelio.Diagrams.UI;
    using Belrelio.Drawing;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net.Http;
    using System.Threading.Tasks;

    public class WebImageToolboxItem : ToolboxItem
    {
        private Func<Task<Stream>> downloadAction;
        private string imageUrl;
        private static byte[] errorImage;
        private static byte[] loadingImage;

        public WebImageToolboxItem(string imageUrl) : base("", "")
        {
            this.imageUrl = imageUrl;
        }

        public WebImageToolboxItem(Func<Task<Stream>> downloadAction) : base("", "")
        {
            this.downloadAction = downloadAction;
        }

        /// <summary>
        /// Returns at once with the placeholder, while the download continues after Create has
        /// returned and later changes the same block.
        /// </summary>
        public override IList<object> Create(IContainer container)
        {            
            var pictureBlock = new PictureBlock()
            {
                Name = "Picture",
                StyleName = "Normal",
                Size = new Vector2D(32, 32),
                ImageStream = LoadingImage
            };

            this.LoadImageAsync(container, pictureBlock);


            return new object[] { pictureBlock };
        }

        /// <summary>
        /// Declared async void, so nothing awaits it. Any exception from the download or the copy
        /// is caught below.
        /// </summary>
        private async void LoadImageAsync(IContainer container, PictureBlock pictureBlock)
        {
            var changeTracker = container.Resolve<ChangeTracker>();

            try
            {
                Stream stream = null;
                // The delegate takes precedence; the URL is used only when no delegate was
                // supplied.
                if (this.downloadAction != null)
                {
                    stream = await this.downloadAction();
                }
                else
                {
                    var client = new HttpClient();
                    stream = await client.GetStreamAsync(this.imageUrl);
                }
                var memoryStream = new MemoryStream();
                stream.CopyTo(memoryStream);
                var imageByteArray = memoryStream.ToArray();

                // The downloaded bytes replace the placeholder between SupressTracking and
                // ResumeTracking on the change tracker resolved from the container.
                changeTracker.SupressTracking();
                pictureBlock.ImageStream = imageByteArray;
                changeTracker.ResumeTracking();
            }
            catch
            {
                pictureBlock.ImageStream = ErrorImage;
            }
        }

        /// <summary>
        /// Loaded on first access and then shared by every instance.
        /// </summary>
        private static byte[] ErrorImage
        {
            get
            {
                if (errorImage == null)
                {
                    errorImage = LoadImage("ImageLoadingError");
                }

                return errorImage;
            }
        }

        private static byte[] LoadingImage
        {
            get
            {
                if (loadingImage == null)
                {
                    loadingImage = LoadImage("ImageLoading");
                }

                return loadingImage;
            }
        }

        private static byte[] LoadImage(string fileName)
        {
            // Reads a PNG by name from the Images folder in the resources of the
            // Belrelio.Diagrams.UI.Xaml assembly, using a relative pack URI.
            var imageStream = System.Windows.Application.GetResourceStream(new Uri($"/Belrelio.Diagrams.UI.Xaml;component/Images/{fileName}.png", UriKind.Relative)).Stream;
            var imageByteArray = new byte[imageStream.Length];
            imageStream.Read(imageByteArray, 0, (int)imageStream.Length);

            return imageByteArray;
        }
    }
}
