/*
 * Each InkSegment pairs a Position with two control points, all of them freely settable Vector2D
 * properties with no checks applied.
 */
namespace Belrelio.Drawing
{
    public class InkSegment
    {
        public Vector2D Position
        {
            get;
            set;
        }

        public Vector2D ControlPoint1
        {
            get;
            set;
        }

        public Vector2D ControlPoint2
        {
            get;
            set;
        }
    }
}
