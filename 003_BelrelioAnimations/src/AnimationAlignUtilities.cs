/*
 * Moves each element so its bounding box sits at a fractional position along one axis of a
 * rectangle. A position of 0, 0.5 or 1 gives near, center or far alignment.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Animations
{
    public static class AnimationAlignUtilities
    {
        public const double AlignNear = 0.0;
        public const double AlignCenter = 0.5;
        public const double AlignFar = 1.0;

        public static void Align(IEnumerable<Element> shapes, Direction direction, double position, Rectangle2D bounds)
        {
            foreach (Element element in shapes)
            {
                Rectangle2D box = element.GetBoundingBox();

                Vector2D destinationLocation = box.Location;
                // The target start is the bounds start plus position times the spare room. For
                // example, bounds at 0 with size 100, a box of size 20 and center 0.5 give 0 + 50
                // - 10 = 40.
                destinationLocation[direction] = bounds.Location[direction] + bounds.Size[direction] * position - box.Size[direction] * position;

                Vector2D delta = destinationLocation - box.Location;
                element.Move(delta);
            }
        }
    }
}
