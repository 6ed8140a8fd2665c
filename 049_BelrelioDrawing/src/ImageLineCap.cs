/*
 * Draws a line cap from stored image bytes. The bytes are decoded to ImageData on the first Draw
 * and cached until Image is replaced. Draw places the image's 100×100 box at the line end through
 * an affine transform, wrapped in StartTransform and EndTransform.
 */
using Belrelio.Serialization;

namespace Belrelio.Drawing;


[StoredClass("ImageLineCap")]
public sealed class ImageLineCap : DrawingLineCap
{
    private byte[] image;
    private ImageData imageData;

    [StoredProperty]
    public byte[] Image
    {
        get { return image; }
        set
        {
            CheckIsNotSealed();
            if (image != value)
            {
                image = value;
                // Dropping the cache makes the next Draw decode the new bytes.
                imageData = null;
            }
        }
    }

    /// <summary>
    /// The copy holds the same byte array reference and starts with an empty cache.
    /// </summary>
    public override Sealable Clone()
    {
        return new ImageLineCap
        {
            Size = Size,
            Image = Image,
            Ratio = Ratio,
        };
    }

    public override void Draw(IDrawingContext context, Vector2D location, double angle, FillPattern fill, double strokeThickness)
    {
        if (Image != null)
        {
            if (imageData == null)
            {
                imageData = new ImageData(image);
            }
            // The image points (100,50), (0,50) and (0,100) map to location, to a point Size*Ratio
            // back along the angle in degrees, and to that point moved Size/2 at angle+90. The
            // image is therefore Size*Ratio long along the line and Size wide, and its
            // right-middle sits at the line end.
            AffineTransform transform = AffineTransform.CreateByPoints(new Vector2D(100,50),new Vector2D(0,50),new Vector2D(0,100),
                location,
                location - Vector2D.FromPolar(Size * Ratio,GeometryUtilities.ConvertToRadians(angle)),
                location - Vector2D.FromPolar(Size * Ratio, GeometryUtilities.ConvertToRadians(angle))+Vector2D.FromPolar(Size/2,GeometryUtilities.ConvertToRadians(angle+90)));
            context.StartTransform(transform);
            context.DrawImage(imageData, new Vector2D(0, 0), new Vector2D(100, 100));
            context.EndTransform();
        }
    }
}
