/*
 * Builds a four-point polygon through the midpoints of the box's left, bottom, right and top
 * edges, in that order, each shifted by Location.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    [StoredClass("Animations.Diamond")]
    public class Diamond : RectangleSmartShape
    {
        protected override Belrelio.Drawing.DrawingGeometry CreateGeometryCore(Belrelio.Drawing.ElementUpdateArgs args)
        {
            return DrawingPathUtilities.ConvertPolygonToPath(new Vector2D[] {
                new Vector2D(0,Size.Y/2)+this.Location,
                new Vector2D(Size.X/2,Size.Y)+this.Location,
                new Vector2D(Size.X,Size.Y/2)+this.Location,
                new Vector2D(Size.X/2,0)+this.Location,
            });
        }
    }
}
