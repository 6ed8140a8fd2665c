using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Represents an arrow between 2 points
    /// </summary>
    [StoredClass("Diagrams.AdvancedArrow")]
    public class AdvancedArrow : ArrowBase
    {
        /// <summary>
        /// Registers the <see cref="StartCapKind"/> property's key
        /// </summary>
        public static readonly AutomatedPropertyKey StartCapKindPropertyKey = new AutomatedPropertyKey(AdvancedArrowCapKind.Plain);
        /// <summary>
        /// Gets or sets the first cap kind
        /// </summary>
        [AutomatedProperty(IsNotNull = true)]
        [UpdatesVisuals]
        public AdvancedArrowCapKind StartCapKind
        {
            get
            {
                return (AdvancedArrowCapKind)GetValue(StartCapKindPropertyKey);
            }
            set
            {
                SetValue(StartCapKindPropertyKey, value);
            }
        }

        /// <summary>
        /// Registers the <see cref="EndCapKind"/> property's key
        /// </summary>
        public static readonly AutomatedPropertyKey EndCapKindPropertyKey = new AutomatedPropertyKey(AdvancedArrowCapKind.Common);
        /// <summary>
        /// Gets or sets the second cap kind
        /// </summary>
        [UpdatesVisuals]
        [AutomatedProperty(IsNotNull = true)]
        public AdvancedArrowCapKind EndCapKind
        {
            get
            {
                return (AdvancedArrowCapKind)GetValue(EndCapKindPropertyKey);
            }
            set
            {
                SetValue(EndCapKindPropertyKey, value);
            }
        }

        /// <summary>
        /// Registers the <see cref="Width"/> property's key
        /// </summary>
        public static readonly AutomatedPropertyKey WidthPropertyKey = new AutomatedPropertyKey(10.0);
        /// <summary>
        /// Gets or sets the arrow width
        /// </summary>
        [UpdatesVisuals]
        [AutomatedProperty(IsNotNull = true)]
        public double Width
        {
            get
            {
                return (double)GetValue(WidthPropertyKey);
            }
            set
            {
                SetValue(WidthPropertyKey, value);
            }
        }

        /// <summary>
        /// Registers the <see cref="CapControlPoint"/> property's key
        /// </summary>
        public static readonly AutomatedPropertyKey CapControlPointPropertyKey = new AutomatedPropertyKey(new Vector2D(20, 20));
        /// <summary>
        /// Gets or sets the control point for cap handling
        /// </summary>
        [UpdatesVisuals]
        [AutomatedProperty(IsNotNull = true)]
        public Vector2D CapControlPoint
        {
            get
            {
                return (Vector2D) GetValue(CapControlPointPropertyKey);
            }
            set
            {
                SetValue(CapControlPointPropertyKey,value);
            }
        }
        /// <summary>
        /// Clamps the control point for cap handling
        /// </summary>
        /// <param name="p">A point</param>
        /// <returns>A clamped control point</returns>
        public Vector2D ClampCapControlPoint(Vector2D p)
        {
            // Cap control offsets are kept non-negative; direction comes from the sign passed to
            // TransformPoint, not the stored values.
            return new Vector2D(System.Math.Abs(p.X), System.Math.Abs(p.Y));
        }
        /// <summary>
        /// Gets or sets the actual cap control point
        /// </summary>
        public Vector2D ActualCapControlPoint
        {
            get
            {
                // With coincident end points there is no direction, so the handle collapses onto
                // the start point.
                if ((StartPoint - EndPoint).Length < 1e-9)
                    return StartPoint;
                return TransformPoint(ClampCapControlPoint(CapControlPoint), EndPoint, StartPoint, 1);
            }
            set
            {
                // Zero width or coincident ends leave the stored cap point untouched.
                if (System.Math.Abs(Width) < 1e-9 || (StartPoint - EndPoint).Length < 1e-9)
                    return;
                Vector2D dir = (StartPoint - EndPoint).GetNormalized();//direction from capPoint
                Vector2D dirHor = dir.Rotate(System.Math.PI/2);//horizontal direction, orthogonal to direction
                double x = Vector2D.DotProduct(value - EndPoint, dir);//projection to direction line
                double y = Vector2D.DotProduct(value - EndPoint, dirHor);//projection to horizontal line
                // The part of the sideways offset inside the shaft half-width is dropped, so the
                // cap's y measures only the barb overhang beyond the shaft.
                y = System.Math.Abs(y) < Width ? 0 : System.Math.Abs(y) - Width;
                CapControlPoint = ClampCapControlPoint(new Vector2D(x, y));
            }
        }
        /// <summary>
        /// Gets or sets the actual width control point
        /// </summary>
        public Vector2D ActualWidthControlPoint
        {
            get
            {
                if ((StartPoint - EndPoint).Length < 1e-9)
                    return StartPoint;
                return TransformPoint(new Vector2D(ClampCapControlPoint(CapControlPoint).X, 0), EndPoint, StartPoint, 1);
            }
            set
            {
                if ((StartPoint - EndPoint).Length < 1e-9)
                    return;
                // Width is the handle's distance from the axis, never below 1 so the shaft cannot
                // vanish.
                Width = System.Math.Max(1, System.Math.Abs(GeometryUtilities.GetDistanceToLine(value, StartPoint, EndPoint)));
            }
        }
        /// <summary>
        /// Calculates the middle point
        /// </summary>
        protected void CalculateMiddlePoint()
        {
            MiddlePoint = (StartPoint + EndPoint)/2;
        }

        /// <summary>
        /// Transforms a given point
        /// </summary>
        /// <param name="p">A given point</param>
        /// <param name="cap">Cap point</param>
        /// <param name="back">Back point</param>
        /// <param name="sign">Sign</param>
        /// <returns>A transformed point</returns>
        Vector2D TransformPoint(Vector2D p, Vector2D cap, Vector2D back, int sign)
        {
            Vector2D dir = (back - cap).GetNormalized();
            Vector2D dirHor = dir.Rotate(System.Math.PI/2);
            // p.X runs from the cap toward the back point; sign selects which side of the shaft,
            // offset by Width, so sign 0 lies on the axis.
            return cap + (dir*p.X) + (dirHor*(p.Y + sign*Width));
        }
        /// <summary>
        /// Builds the cap of an arrow
        /// </summary>
        /// <param name="kind">Cap kind</param>
        /// <param name="cap">Cap point</param>
        /// <param name="back">Back point</param>
        /// <returns>A transformed list of points, defining the cap</returns>
        List<Vector2D> BuildCap(AdvancedArrowCapKind kind, Vector2D cap, Vector2D back)
        {
            List<Vector2D> li = new List<Vector2D>();
            // The raw stored control point is used here, unlike the clamped value the handles
            // report.
            double x = CapControlPoint.X;
            double y = CapControlPoint.Y;
            // Each cap lists its side +1 points then its side -1 points, so the two caps joined
            // head to tail form one closed outline around the shaft.
            switch (kind)
            {
                case AdvancedArrowCapKind.Common:
                    li.Add(TransformPoint(new Vector2D(x, 0), cap, back, 1));
                    li.Add(TransformPoint(new Vector2D(x, y), cap, back, 1));
                    li.Add(TransformPoint(new Vector2D(0, 0), cap, back, 0));
                    li.Add(TransformPoint(new Vector2D(x, -y), cap, back, -1));
                    li.Add(TransformPoint(new Vector2D(x, 0), cap, back, -1));
                    break;
                case AdvancedArrowCapKind.Common2:
                    li.Add(TransformPoint(new Vector2D(x, 0), cap, back, 1));
                    li.Add(TransformPoint(new Vector2D(x + y/2, y/2), cap, back, 1));
                    li.Add(TransformPoint(new Vector2D(x, y), cap, back, 1));
                    li.Add(TransformPoint(new Vector2D(0, 0), cap, back, 0));
                    li.Add(TransformPoint(new Vector2D(x, -y), cap, back, -1));
                    li.Add(TransformPoint(new Vector2D(x + y/2, -y/2), cap, back, -1));
                    li.Add(TransformPoint(new Vector2D(x, 0), cap, back, -1));
                    break;
                // A plain cap is just the two shaft corners at the end point.
                case AdvancedArrowCapKind.Plain:
                    li.Add(TransformPoint(new Vector2D(0, 0), cap, back, 1));
                    li.Add(TransformPoint(new Vector2D(0, 0), cap, back, -1));
                    break;
                case AdvancedArrowCapKind.Dart:
                    li.Add(TransformPoint(new Vector2D(1*x, 0), cap, back, 1));
                    li.Add(TransformPoint(new Vector2D(x*0.5, y), cap, back, 1));
                    li.Add(TransformPoint(new Vector2D(-0.5*x, y), cap, back, 1));
                    li.Add(TransformPoint(new Vector2D(0, 0), cap, back, 0));
                    li.Add(TransformPoint(new Vector2D(-0.5*x, -y), cap, back, -1));
                    li.Add(TransformPoint(new Vector2D(x*0.5, -y), cap, back, -1));
                    li.Add(TransformPoint(new Vector2D(1*x, 0), cap, back, -1));
                    break;
                case AdvancedArrowCapKind.Jag:
                    li.Add(TransformPoint(new Vector2D(-x/2, 0), cap, back, 1));
                    li.Add(TransformPoint(new Vector2D(0, 0), cap, back, 0));
                    li.Add(TransformPoint(new Vector2D(-x/2, 0), cap, back, -1));
                    break;
                case AdvancedArrowCapKind.Expansion:
                    li.Add(TransformPoint(new Vector2D(-x/2, y), cap, back, 1));
                    li.Add(TransformPoint(new Vector2D(0, 0), cap, back, 0));
                    li.Add(TransformPoint(new Vector2D(-x/2, -y), cap, back, -1));
                    break;
                // A constriction narrows the shaft to a single point on the axis.
                case AdvancedArrowCapKind.Constriction:
                    li.Add(TransformPoint(new Vector2D(0, 0), cap, back, 0));
                    break;
            }
            return li;
        }
        /// <summary>
        /// Gets all points, defining an arrow
        /// </summary>
        /// <returns>An <see cref="IList{Vector2D}"/> of points</returns>
        IList<Vector2D> GetPoints()
        {
            List<Vector2D> li = new List<Vector2D>();
            // For coincident ends only one point is returned, so bounds and drawing degenerate to
            // that point.
            if ((StartPoint - EndPoint).Length > 1e-9)
            {
                li.AddRange(BuildCap(StartCapKind, StartPoint, EndPoint));
                li.AddRange(BuildCap(EndCapKind, EndPoint, StartPoint));
            }
            else
            {
                li.Add(StartPoint);
            }
            // MiddlePoint is refreshed as a side effect whenever points are built, including for
            // bounding box queries.
            CalculateMiddlePoint();
            return li;
        }
        /// <summary>
        /// Gets the bounding box
        /// </summary>
        /// <returns>The element's bounds</returns>
        public override Rectangle2D GetBoundingBox()
        {
            return GeometryUtilities.CalculateBounds(GetPoints());
        }

        /// <summary>
        /// Renders the element's content
        /// </summary>
        /// <param name="context">The context to render the element in</param>
        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawPolygon(context, GetPoints());
            DrawText(context, (StartPoint + EndPoint)/2);
        }
    }
}
