using System.IO;
using Avalonia.Media.Imaging;
using Belrelio.Diagrams.Icons;
using Belrelio.Drawing;

namespace Belrelio.Diagrams;

/// <summary>
/// The picture of an image toolbox item, read from the icon images that AppWorkspace's image
/// loader serves (Belrelio.Diagrams.Icons/Images/); none when the image is missing.
/// </summary>
public class ToolboxImageConverter : ValueConverter<Bitmap, ImageToolboxItem>
{
    private static readonly XamlImageLoaderService imageLoader = new XamlImageLoaderService("Belrelio.Diagrams.Icons/Images/", typeof(CiscoToolboxBuilder).Assembly);

    public override Bitmap Convert(ImageToolboxItem value)
    {
        var data = imageLoader.LoadImage(value.ImageName).Result;
        return new Bitmap(new MemoryStream(data));
    }
}
