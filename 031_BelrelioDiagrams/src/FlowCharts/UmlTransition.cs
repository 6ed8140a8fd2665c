/*
 * Draws a UML transition as a curved connection: a cubic Bezier whose two control points lie
 * beside StartPoint and EndPoint. Each control point is offset by the start-to-end vector turned a
 * quarter turn. Caps are drawn at the ends that ConnectionCapKind selects, oriented along the
 * curve's end tangents. MiddlePoint is kept at the midpoint of the control points whenever an end
 * point changes.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using System;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Uml.Transition")]
    public class UmlTransition : TextConnectionBase, ISupportCaps
    {
        public static readonly AutomatedPropertyKey StartCapPropertyKey = new AutomatedPropertyKey(LineCap.Empty);
        public static readonly AutomatedPropertyKey EndCapPropertyKey = new AutomatedPropertyKey(LineCap.Arrow4);
        /// <summary>
        /// Defaults are Empty for the start cap, Arrow4 for the end cap, and only the end cap
        /// drawn.
        /// </summary>
        public static readonly AutomatedPropertyKey ConnectionCapKindPropertyKey = new AutomatedPropertyKey(UmlTransitionCapKind.EndCap);

        [AutomatedProperty(IsNotNull = true), Styled(typeof(ISupportCaps)), UpdatesVisuals]
        public LineCap StartCap
        {
            get
            {
                return (LineCap)GetValue(StartCapPropertyKey);
            }
            set
            {
                SetValue(StartCapPropertyKey, value);
            }
        }

        [AutomatedProperty(IsNotNull = true), Styled(typeof(ISupportCaps)), UpdatesVisuals]
        public LineCap EndCap
        {
            get
            {
                return (LineCap)GetValue(EndCapPropertyKey);
            }
            set
            {
                SetValue(EndCapPropertyKey, value);
            }
        }

        [AutomatedProperty(IsNotNull = true), UpdatesVisuals]
        public UmlTransitionCapKind ConnectionCapKind
        {
            get
            {
                return (UmlTransitionCapKind)GetValue(ConnectionCapKindPropertyKey);
            }
            set
            {
                SetValue(ConnectionCapKindPropertyKey, value);
            }
        }

        /// <summary>
        /// The offset is as long as the chord. Start (0, 0) and End (100, 0) put the control points
        /// at (0, ±100) and (100, ±100), with the side set by Rotate's direction, so the curve bows
        /// out to that side.
        /// </summary>
        protected Vector2D BezierControlPoint1 => StartPoint + (EndPoint - StartPoint).Rotate(System.Math.PI / 2);
        protected Vector2D BezierControlPoint2 => EndPoint + (EndPoint - StartPoint).Rotate(System.Math.PI / 2);

        public override Rectangle2D GetBoundingBox()
        {
            // The bounds cover the end points and both control points, which enclose the whole curve.
            return GeometryUtilities.CalculateBounds(new[] { StartPoint, BezierControlPoint1, BezierControlPoint2, EndPoint });
        }

        public void CalculateMiddlePoint()
        {
            // For the example above this is (50, ±100), the apex of the control polygon. The curve
            // itself passes 75 out at its halfway parameter.
            MiddlePoint = (BezierControlPoint1 + BezierControlPoint2) / 2;
        }

        double GetStartAngle()
        {
            // Points from control point 1 back to the start, which is outward along the curve's
            // starting tangent, so the cap faces away from the curve. GetEndAngle does the same at
            // the other end using control point 2.
            return GeometryUtilities.ConvertToDegrees((StartPoint - BezierControlPoint1).Angle);
        }

        double GetEndAngle()
        {
            return GeometryUtilities.ConvertToDegrees((EndPoint - BezierControlPoint2).Angle);
        }

        DrawingPathGeometry GetGeometry()
        {
            var Geometry = new DrawingPathGeometry(StartPoint, false, false);
            Geometry.AddCubicBezier(BezierControlPoint1, BezierControlPoint2, EndPoint);
            return Geometry;
        }

        protected override void DrawContent(IDrawingContext context)
        {
            // Passes null for the fill and strokes the curve with this connection's pen. The text
            // is drawn last, over the curve and the caps.
            context.DrawGeometry(GetGeometry(), null, this.GetPen());
            // StartCap and BothCap draw the start cap, and EndCap and BothCap draw the end cap.
            // Any other value draws neither.
            if (ConnectionCapKind == UmlTransitionCapKind.BothCap ||
                ConnectionCapKind == UmlTransitionCapKind.StartCap)
                DrawingExtensions.DrawLineCap(this, context, StartCap, StartPoint, GetStartAngle());
            if (ConnectionCapKind == UmlTransitionCapKind.BothCap ||
                ConnectionCapKind == UmlTransitionCapKind.EndCap)
                DrawingExtensions.DrawLineCap(this, context, EndCap, EndPoint, GetEndAngle());
            this.DrawText(context);
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            // Recomputed before the base call so that anything reacting to the change sees the new
            // MiddlePoint. A MiddlePoint change does not match this check, so the recalculation
            // does not re-enter itself.
            if (propertyName == nameof(StartPoint) || propertyName == nameof(EndPoint))
                CalculateMiddlePoint();
            base.OnPropertyChanged(propertyName);
        }
    }
}
