/*
 * Wraps image bytes; the array passed in is stored, not copied.
 */
namespace Belrelio.Drawing
{
	public sealed class ImageData
	{
		public byte[] ImageStream
		{
			get;
			private set;
		}

		public ImageData(byte[] imageStream)
		{
			this.ImageStream = imageStream;
		}
	}
}
