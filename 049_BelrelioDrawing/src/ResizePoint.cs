/*
 * Describes eight rectangle handles in relative coordinates. ControlPoint is where the handle
 * sits. PivotPoint is mirrored opposite it on the axes that Directions marks with 1 and equal to
 * it on the other axis.
 */
using System.Windows;

namespace Belrelio.Drawing
{
    public class ResizePoint
    {
        /// <summary>
        /// Values run from (0,0) to (1,1) as fractions of width and height. On an axis where
        /// Directions is 1, the pivot is 1 minus the control value, e.g. TopRight (1,0) pivots at
        /// (0,1). On an axis where it is 0, both stay at 0.5.
        /// </summary>
        public static readonly ResizePoint TopLeft = new ResizePoint(new Vector2D(0.0, 0.0), new Vector2D(1.0, 1.0), new Vector2D(1.0, 1.0));
        public static readonly ResizePoint TopCenter = new ResizePoint(new Vector2D(0.5, 0.0), new Vector2D(0.5, 1.0), new Vector2D(0.0, 1.0));

        public static readonly ResizePoint TopRight = new ResizePoint(new Vector2D(1.0, 0.0), new Vector2D(0.0, 1.0), new Vector2D(1.0, 1.0));
        public static readonly ResizePoint CenterLeft = new ResizePoint(new Vector2D(0.0, 0.5), new Vector2D(1.0, 0.5), new Vector2D(1.0, 0.0));

        public static readonly ResizePoint CenterRight = new ResizePoint(new Vector2D(1.0, 0.5), new Vector2D(0.0, 0.5), new Vector2D(1.0, 0.0));
        public static readonly ResizePoint BottomLeft = new ResizePoint(new Vector2D(0.0, 1), new Vector2D(1.0, 0.0), new Vector2D(1.0, 1.0));

        public static readonly ResizePoint BottomCenter = new ResizePoint(new Vector2D(0.5, 1.0), new Vector2D(0.5, 0.0), new Vector2D(0.0, 1.0));
        public static readonly ResizePoint BottomRight = new ResizePoint(new Vector2D(1.0, 1), new Vector2D(0.0, 0.0), new Vector2D(1.0, 1.0));

        /// <summary>
        /// The three values are set only here; the setters are private.
        /// </summary>
        public ResizePoint(Vector2D controlPoint, Vector2D pivotPoint, Vector2D directions)
        {
            ControlPoint = controlPoint;
            PivotPoint = pivotPoint;
            Directions = directions;
        }

        public Vector2D ControlPoint
        {
            get;
            private set;
        }

        public Vector2D PivotPoint
        {
            get;
            private set;
        }

        public Vector2D Directions
        {
            get;
            private set;
        }
    }
}
