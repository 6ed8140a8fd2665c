/*
 * Shows a picture decoded from the ImageStream bytes, scaled into Size by ScaleMode. The decoded
 * ImageData is cached in a field and built on first use by either the Image getter or DrawContent.
 * The ImageStreamPropertyKey change callback drops the cache, so a new stream is decoded afresh.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams
{
	/// <summary>
	/// Picture block
	/// </summary>
	[StoredClass("Diagrams.PictureBlock")]
	public class PictureBlock : TextBlockBase, IPictureElement
	{
		/// <summary>
		/// Decoded cache of ImageStream; null until first read or after the stream changes.
		/// </summary>
		ImageData image;

		public PictureBlock()
		{
			// Text is overlaid on the picture rather than laid out beside it.
			TextPlacement = TextPlacement.Overlay;
		}

		/// <summary>
		/// Gets or sets image stream
		/// </summary>
		[AutomatedProperty(DefaultValue = null, IsNotNull = false)]
		[UpdatesVisuals]
		public byte[] ImageStream
		{
			get
			{
				return (byte[])GetValue(ImageStreamPropertyKey);
			}
			set
			{
				SetValue(ImageStreamPropertyKey, value);
			}
		}

		/// <summary>
		/// The image decoded from ImageStream, null without one.
		/// </summary>
		public ImageData Image
		{
			get
			{
				if (image == null && ImageStream != null)
				{
					image = new ImageData(ImageStream);
				}
				return image;
			}
		}

		public static readonly AutomatedPropertyKey ImageStreamPropertyKey = new AutomatedPropertyKey(ImageStreamChanged);

		private static void ImageStreamChanged(object sender, string propertyName, object oldValue)
		{
			var picture = sender as PictureBlock;
			picture.image = null;
		}

		/// <summary>
		/// Gets or sets image scale mode
		/// </summary>
		[AutomatedProperty(DefaultValue = PictureScaleMode.Stretch, IsNotNull = true)]
		[UpdatesVisuals]
		public PictureScaleMode ScaleMode
		{
			get
			{
				return (PictureScaleMode)GetValue(ScaleModePropertyKey);
			}
			set
			{
				SetValue(ScaleModePropertyKey, value);
			}
		}

		public static readonly AutomatedPropertyKey ScaleModePropertyKey = new AutomatedPropertyKey();

		/// <inheritdoc/>
		protected override void DrawContent(IDrawingContext context)
		{
			context.DrawRectangle(Vector2D.Empty, Size, 0, FillPattern.Transparent, new Pen(FillPattern.Transparent, 0, LinePattern.Solid));
			// Decodes lazily, as the Image getter does; without a stream only the transparent
			// rectangle is drawn.
			if (image == null && ImageStream != null)
			{
				image = new ImageData(ImageStream);
			}
			if (image != null)
			{
				context.DrawImage(image, Vector2D.Empty, Size, ScaleMode);
			}
		}
	}
}
