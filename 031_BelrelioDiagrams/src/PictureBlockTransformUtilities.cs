/*
 * Rotates or flips a picture block's bitmap. It passes the current Image, a drawing processor and
 * an image renderer from the container to BitmapUtilities, then stores the result as the new
 * ImageStream.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams;

internal static class PictureBlockTransformUtilities
{
    /// <summary>
    /// The method returns before the image work finishes, and the block changes only when the
    /// awaited result arrives.
    /// </summary>
    public static async void Rotate(PictureBlock block, int angle, IContainer container)
    {
        block.ImageStream = await BitmapUtilities.RotateImage(block.Image, angle, container.Resolve<IDrawingProcessor>(), container.Resolve<IImageRenderer>());
    }

    public static async void FlipX(PictureBlock block, IContainer container)
    {
        // FlipX passes (true, false) as the two flip flags, and FlipY passes (false, true).
        block.ImageStream = await BitmapUtilities.FlipImage(block.Image, true, false, container.Resolve<IDrawingProcessor>(), container.Resolve<IImageRenderer>());
    }

    public static async void FlipY(PictureBlock block, IContainer container)
    {
        block.ImageStream = await BitmapUtilities.FlipImage(block.Image, false, true, container.Resolve<IDrawingProcessor>(), container.Resolve<IImageRenderer>());
    }
}
