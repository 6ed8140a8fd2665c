/*
 * Draws a lightning connection as a four-point polyline from start, through two bend points, to
 * end. Line caps at both ends follow the first and last segments, and the bounds cover the four
 * points.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams
{
    [StoredClass("Diagrams.LightningConnection")]
    public class LightningConnection : LightningBase, ISupportCaps
    {
        [StyledAttribute(typeof(ISupportCaps))]
        [AutomatedProperty]
        [UpdatesVisuals]
        public LineCap StartCap
        {
            get => (LineCap)GetValue(StartCapPropertyKey);
            set => SetValue(StartCapPropertyKey, value);
        }

        public static readonly AutomatedPropertyKey StartCapPropertyKey = new(LineCap.Empty);

        [StyledAttribute(typeof(ISupportCaps))]
        [AutomatedProperty]
        [UpdatesVisuals]
        public LineCap EndCap
        {
            get => (LineCap)GetValue(EndCapPropertyKey);
            set => SetValue(EndCapPropertyKey, value);
        }

        public static readonly AutomatedPropertyKey EndCapPropertyKey = new(LineCap.Arrow4);

        /// <summary>
        /// The two bend points are pLoop minus and plus control, symmetric about the point at
        /// MiddlePointPosition. E.g. start (0,0), end (10,0), position 0.5, ControlPoint (0.1,
        /// 0.1): pLoop (5,0) and control (-1,-1) give (0,0), (6,1), (4,-1), (10,0).
        /// </summary>
        private Vector2D[] GetPoints()
        {
            var axis = EndPoint - StartPoint;

            var pLoop = StartPoint + MiddlePointPosition * axis;
            var control = (-ControlPoint * axis.Length).Rotate(axis.Angle);

            return new Vector2D[] {
                    StartPoint, pLoop - control,
                    pLoop + control, EndPoint
                };
        }

        /// <summary>
        /// Bend points are included, so the box can reach beyond the start-to-end box.
        /// </summary>
        public override Rectangle2D GetBoundingBox() => GeometryUtilities.CalculateBounds(GetPoints());

        protected override void DrawContent(IDrawingContext context)
        {
            var points = GetPoints();

            context.DrawPolyline(points, this.GetPen());

            // Each cap's angle comes from the segment at its end, pointing outward, and is
            // converted to degrees. In the example above, the end cap follows (6,1), not the axis.
            this.DrawLineCap(context, StartCap, StartPoint, GeometryUtilities.ConvertToDegrees((points[0] - points[1]).Angle));
            this.DrawLineCap(context, EndCap, EndPoint, GeometryUtilities.ConvertToDegrees((points[3] - points[2]).Angle));
        }

    }
}
