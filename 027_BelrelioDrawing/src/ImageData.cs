/*
 * Wraps an image's raw bytes, given once through the constructor.
 */
namespace Belrelio.Drawing
{
	public sealed class ImageData
	{
		public ImageData(byte[] imageStream)
		{
			ImageStream = imageStream;
		}

		public byte[] ImageStream { get; private set; }
	}
}
