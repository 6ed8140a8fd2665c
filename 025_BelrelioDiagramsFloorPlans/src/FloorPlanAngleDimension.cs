/*
 * Draws and edits an angular dimension whose vertex is StartPoint and whose first ray points
 * toward EndPoint; the second ray is that direction turned by Angle degrees, and the arc or arrows
 * sit CalloutSize away from the vertex. GetPoint turns an angle and a distance into a drawing
 * point, and TextPosition, the bounding box and DrawContent are all built from it. Dragging the
 * callout point, directly or through the "callout" input port, goes through the CalloutPoint
 * setter, which recomputes Angle and CalloutSize together. Kind chooses between an arc with arrows
 * along it and arrows set across the rays.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using System;

namespace Belrelio.Diagrams.FloorPlans
{
    [Serialization.StoredClass("FloorPlans.AngleDimension")]
    public class FloorPlanAngleDimension : FloorPlanDimensionBase
    {
        public static readonly AutomatedPropertyKey KindPropertyKey = new AutomatedPropertyKey();
        [UpdatesVisuals]
        [AutomatedProperty(DefaultValue = FloorPlanLinearDimensionKind.InnerSide, IsNotNull = true)]
        public FloorPlanLinearDimensionKind Kind
        {
            get { return (FloorPlanLinearDimensionKind)GetValue(KindPropertyKey); }
            set { SetValue(KindPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey AnglePropertyKey = new AutomatedPropertyKey();

        [UpdatesVisuals]
        [AutomatedProperty(DefaultValue = 90.0, IsNotNull = true)]
        public double Angle
        {
            get { return (double)GetValue(AnglePropertyKey); }
            set { SetValue(AnglePropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey CalloutSizePropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty(DefaultValue = 40.0, IsNotNull = true)]
        [UpdatesVisuals]
        public double CalloutSize
        {
            get { return (double)GetValue(CalloutSizePropertyKey); }
            set { SetValue(CalloutSizePropertyKey, value); }
        }
        
        /// <summary>
        /// Gap left between the vertex and the start of each extension line: 20 units, or half the
        /// base length when that is shorter, e.g. a base of 30 gives 15.
        /// </summary>
        protected double StartIndent
        {
            get { return Math.Min(20, (EndPoint - StartPoint).Length / 2); }
        }

        /// <summary>
        /// How far extension lines run past the callout radius, limited the same way as
        /// StartIndent; the default text anchor also sits this far beyond the arc.
        /// </summary>
        protected double EndOffset
        {
            get { return Math.Min(20, (EndPoint - StartPoint).Length / 2); }
        }

        public FloorPlanAngleDimension()
        {
            TextBackground = FillPattern.White;
        }

        /// <summary>
        /// Text is anchored either 40 units sideways from the callout point on the second ray
        /// (OutSide) or on the bisector at Angle/2 just outside the arc; the setter stores only the
        /// offset from that anchor in TextDisplacement, so the text follows the dimension when its
        /// geometry changes.
        /// </summary>
        public override Vector2D TextPosition
        {
            get
            {
                switch (Kind)
                {
                    case FloorPlanLinearDimensionKind.OutSide: return GetPerPoint(StartPoint, GetPoint(Angle), 40, true) + TextDisplacement;
                    default: return GetPoint(Angle / 2, CalloutSize + EndOffset) + TextDisplacement;
                }
            }
            set
            {
                switch (Kind)
                {
                    case FloorPlanLinearDimensionKind.OutSide: TextDisplacement = value - GetPerPoint(StartPoint, GetPoint(Angle), 40, true); break;
                    default: TextDisplacement = value - GetPoint(Angle / 2, CalloutSize + EndOffset); break;
                }
            }
        }

        public Vector2D CalloutPoint
        {
            get { return GetPoint(Angle); }
            set
            {
                // Both vectors are taken relative to the vertex, which is why the angle is
                // measured with Vector2D.Empty as the middle point.
                Vector2D start = EndPoint - StartPoint;
                Vector2D end = value - StartPoint;
                // A zero-length base or a point on the vertex gives no direction, so the drag is
                // ignored and nothing changes.
                if (start.Length < 1e-9 || end.Length < 1e-9)
                    return;
                double angle= (GeometryUtilities.ConvertToDegrees(GeometryUtilities.GetAngleBy3Points(start, Vector2D.Empty, end)));
                // The three-point angle alone does not tell which side the point is on; a negative
                // orientation maps it onto the other half-turn, e.g. 90 becomes 270, so Angle
                // covers the full 0 to 360 range.
                if (GeometryUtilities.GetAngleOrientation(start, Vector2D.Empty, end) < 0)
                    angle = 360 - (angle);
                Angle = angle;
                // The distance to the dragged point becomes the radius, kept at least 1 so
                // GetPoint never scales to zero.
                CalloutSize = Math.Max(1, end.Length);
            }
        }

        public override String DigitalText
        {
            // At most one decimal, e.g. 90 shows as "90°" and 37.5 as "37.5°".
            get { return String.Format("{0:0.#}°", Angle); }
        }

        public Vector2D GetPoint(double alpha)
        {
            return GetPoint(alpha, CalloutSize);
        }

        /// <summary>
        /// Returns the point lying displacement away from end, perpendicular to the line from end
        /// to start; isRight picks the sign of the quarter-turn and so the side.
        /// </summary>
        public Vector2D GetPerPoint(Vector2D start, Vector2D end, double displacement, bool isRight)
        {
            return end + (start - end).Rotate(isRight ? Math.PI / 2 : -Math.PI / 2).GetReScaleVector(displacement);
        }

        /// <summary>
        /// Rotates the base direction by -alpha degrees and scales it to length from the vertex, so
        /// alpha 0 lies on the base ray; a degenerate base collapses every point to StartPoint.
        /// </summary>
        protected Vector2D GetPoint(double alpha, double length)
        {
            Vector2D v2 = (EndPoint - StartPoint);
            if (v2.Length < 1e-9)
                return StartPoint;
            return StartPoint + (EndPoint - StartPoint).Rotate((-alpha).ConvertToRadians()).GetReScaleVector(length);
        }

        


        /// <summary>
        /// Bounds take the vertex and the two points at the callout radius on each ray.
        /// </summary>
        public override Rectangle2D GetBoundingBox()
        {
            return GeometryUtilities.CalculateBounds(new[]
            {
                StartPoint, GetPoint(0), GetPoint(Angle) 
            }); 
        }
        

        protected override void DrawContent(IDrawingContext context)
        {
            // Each ray gets an extension line from StartIndent out to EndOffset beyond the callout
            // radius.
            DrawingExtensions.DrawLine(this, context, GetPoint(0, StartIndent), GetPoint(0, CalloutSize + EndOffset));
            DrawingExtensions.DrawLine(this, context, GetPoint(Angle, StartIndent), GetPoint(Angle, CalloutSize + EndOffset));
            Vector2D callOutPoint1 = GetPoint(0, CalloutSize);
            Vector2D callOutPoint2 = GetPoint(Angle, CalloutSize);

            switch (Kind)
            {
                case FloorPlanLinearDimensionKind.InnerSide:
                    // The arc runs counterclockwise from the first ray to the second; the
                    // large-arc flag is set from 180 degrees on, so reflex angles are drawn the
                    // long way round.
                    DrawingExtensions.DrawArc(this, context, callOutPoint1, callOutPoint2, 0, (Angle >= 180), CalloutSize, CalloutSize, DrawingSweepDirection.Counterclockwise, this.GetPen());
                    // Each arrow's tail is one degree back along the arc, so the head lies nearly
                    // tangent to the arc where it meets the ray.
                    DrawArrow(context, GetPoint(1, CalloutSize), GetPoint(0, CalloutSize), false);
                    DrawArrow(context, GetPoint(Angle - 1, CalloutSize), GetPoint(Angle, CalloutSize), false);
                    break;
                case FloorPlanLinearDimensionKind.OutSide:
                    // Arrows ArrowLength long come in across each ray from opposite sides; Kind
                    // values other than these two draw no arrows, only lines and text.
                    DrawArrow(context, GetPerPoint(StartPoint, callOutPoint1, ArrowLength, false), callOutPoint1, false);
                    DrawArrow(context, GetPerPoint(StartPoint, callOutPoint2, ArrowLength, true), callOutPoint2, false);

                    break;
            }
            DrawingExtensions.DrawCentralText(context, ActualText, GetTextAngle(), TextPosition, this.GetFont(), TextFill, TextBackground);
        }

        private const string calloutPortName = "callout";

        private ConnectionPort calloutPort;

        public ConnectionPort CalloutPort
        {
            get
            {
                // Looked up once and cached; the port exists after RegisterPorts has added it
                // under this name.
                if (calloutPort == null)
                    calloutPort = Ports[calloutPortName];
                return calloutPort;
            }
        }

        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            // Input port whose position is CalloutPoint and whose direction is fixed at 0; when
            // its connector updates, OnUpdateCalloutPort runs.
            RegisterPort(new PointPort(this, calloutPortName, () => CalloutPoint, () => 0.0, OnUpdateCalloutPort, ConnectionPortType.Input));
        }

        private void OnUpdateCalloutPort(Connector c)
        {
            Vector2D newCalloutPoint = c.GetMasterPoint();
            // Movements of 1e-9 or less are dropped, so an unchanged master does not rewrite Angle
            // and CalloutSize or raise another port update.
            if ((newCalloutPoint - CalloutPoint).Length > 1e-9)
            {
                CalloutPoint = newCalloutPoint;
                this.OnUpdatePort();
            }
        }
    }
}
