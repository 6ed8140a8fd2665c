/*
 * Replaces a picture block's image with a rotated or flipped copy. Each helper passes block.Image,
 * plus a drawing processor and image renderer resolved from the container, to BitmapUtilities. It
 * then assigns the awaited result to ImageStream. The helpers return no task, so a caller
 * continues before the new image is set.
 */
using Belrelio;
using Belrelio.Drawing;

namespace Belrelio.Diagrams;

internal static class PictureBlockTransformUtilities
{
	/// <summary>
	/// The angle is passed through unchanged; the smart tags pass 90, 180 or 270.
	/// </summary>
	public static async void Rotate(PictureBlock block, int angle, IContainer container)
	{
		block.ImageStream = await BitmapUtilities.RotateImage(block.Image, angle, container.Resolve<IDrawingProcessor>(), container.Resolve<IImageRenderer>());
	}

	public static async void FlipX(PictureBlock block, IContainer container)
	{
		block.ImageStream = await BitmapUtilities.FlipImage(block.Image, flipHorizontal: true, flipVertical: false, container.Resolve<IDrawingProcessor>(), container.Resolve<IImageRenderer>());
	}

	public static async void FlipY(PictureBlock block, IContainer container)
	{
		block.ImageStream = await BitmapUtilities.FlipImage(block.Image, flipHorizontal: false, flipVertical: true, container.Resolve<IDrawingProcessor>(), container.Resolve<IImageRenderer>());
	}
}
