using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Represents a picture
    /// </summary>
    [StoredClass("Diagrams.Picture")]
    public class PicturePrimitive : RectangleBase
    {
        /// <summary>
        /// Registers the <see cref="ImageStream"/> property's key
        /// </summary>
        public static readonly AutomatedPropertyKey ImageStreamPropertyKey = new AutomatedPropertyKey();
        /// <summary>
        /// Gets or sets the the element's underlying image by its array of bytes
        /// </summary>
        [AutomatedProperty(DefaultValue = null, IsNotNull = false)]
        public byte[] ImageStream
        {
            get
            {
                // The image is held only as raw bytes; null is allowed and is the default.
                return (byte[])GetValue(ImageStreamPropertyKey);
            }
            set
            {
                SetValue(ImageStreamPropertyKey, value);
            }
        }

        /// <summary>
        /// Renders the element's content
        /// </summary>
        /// <param name="context">The context to render the element in</param>
        protected override void DrawContent(IDrawingContext context)
        {

        }
    }
}
