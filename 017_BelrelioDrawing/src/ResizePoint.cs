/*
 * Defines the eight resize handles of a box as normalized points on its bounds. For each handle,
 * ControlPoint is where it sits, PivotPoint is the opposite point that stays fixed, which is 1
 * minus ControlPoint on each axis, and Directions marks with 1 the axes the handle changes.
 */
namespace Belrelio.Drawing
{
    using Belrelio;

    public class ResizePoint
    {
        /// <summary>
        /// Corner handles have 1 on both axes of Directions, while edge handles have 0 on the axis
        /// where their position is 0.5. For example, TopCenter changes only the height.
        /// </summary>
        public static readonly ResizePoint TopLeft = new ResizePoint(new Vector2D(0, 0), new Vector2D(1, 1), new Vector2D(1, 1));
        public static readonly ResizePoint TopCenter = new ResizePoint(new Vector2D(0.5, 0), new Vector2D(0.5, 1), new Vector2D(0, 1));
        public static readonly ResizePoint TopRight = new ResizePoint(new Vector2D(1, 0), new Vector2D(0, 1), new Vector2D(1, 1));
        public static readonly ResizePoint CenterLeft = new ResizePoint(new Vector2D(0, 0.5), new Vector2D(1, 0.5), new Vector2D(1, 0));
        public static readonly ResizePoint CenterRight = new ResizePoint(new Vector2D(1, 0.5), new Vector2D(0, 0.5), new Vector2D(1, 0));
        public static readonly ResizePoint BottomLeft = new ResizePoint(new Vector2D(0, 1), new Vector2D(1, 0), new Vector2D(1, 1));
        public static readonly ResizePoint BottomCenter = new ResizePoint(new Vector2D(0.5, 1), new Vector2D(0.5, 0), new Vector2D(0, 1));
        public static readonly ResizePoint BottomRight = new ResizePoint(new Vector2D(1, 1), new Vector2D(0, 0), new Vector2D(1, 1));

        public ResizePoint(Vector2D controlPoint, Vector2D pivotPoint, Vector2D directions)
        {
            ControlPoint = controlPoint;
            PivotPoint = pivotPoint;
            Directions = directions;
        }

        public Vector2D ControlPoint { get; private set; }

        public Vector2D PivotPoint { get; private set; }

        public Vector2D Directions { get; private set; }
    }
}
