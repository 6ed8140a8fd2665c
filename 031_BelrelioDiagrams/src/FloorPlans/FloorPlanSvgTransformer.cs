/*
 * Flips an SVG floor-plan element with FlipUtilities. The current rotation is passed in, along
 * with a callback that rotates the element about its bounding-box center (degrees converted to
 * radians) and a callback that toggles FlipX or FlipY.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans
{
    [Transformer(typeof(FloorPlanSvg))]
    public class FloorPlanSvgTransformer : RectangleElementTransformer<FloorPlanSvg>
    {
        public override void Flip(Direction direction)
        {
            FlipUtilities.FlipRotatedShape(direction, Element.Rotation, a => Rotate(Element.GetBoundingBox().Center, GeometryUtilities.ConvertToRadians(a)),
                d =>
                {
                    // Horizontal toggles FlipX; any other direction toggles FlipY, so two flips in
                    // the same direction restore the image.
                    if (d == Direction.Horizontal)
                    {
                        Element.FlipX = !Element.FlipX;
                    }
                    else
                    {
                        Element.FlipY = !Element.FlipY;
                    }
                });
        }
    }
}
