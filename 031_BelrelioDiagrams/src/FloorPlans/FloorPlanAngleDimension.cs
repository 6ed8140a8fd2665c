/*
 * Draws an angle dimension. Its vertex is StartPoint, one ray runs toward EndPoint at 0 degrees,
 * and a second ray sits at Angle degrees from it. The arc, arrows, extension lines, text anchor
 * and bounds are built from GetPoint, which rotates and rescales the StartPoint-to-EndPoint
 * vector. Drawing therefore follows the stored Angle, CalloutSize and Kind values. Dragging the
 * callout, either through CalloutPoint or through the registered callout port, turns a point back
 * into Angle and CalloutSize.
 */
using System;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans
{
    [StoredClass("FloorPlans.AngleDimension")]
    public class FloorPlanAngleDimension : FloorPlanDimensionBase
    {
        /// <summary>
        /// Kind chooses the text anchor in TextPosition and the arrow style in DrawContent. Any
        /// value other than InnerSide or OutSide gets the default text anchor and draws no arc or
        /// arrows.
        /// </summary>
        [AutomatedProperty(DefaultValue = FloorPlanLinearDimensionKind.InnerSide, IsNotNull = true)]
        [UpdatesVisuals]
        public FloorPlanLinearDimensionKind Kind
        {
            get { return (FloorPlanLinearDimensionKind)GetValue(KindPropertyKey); }
            set { SetValue(KindPropertyKey, value); }
        }
        public static readonly AutomatedPropertyKey KindPropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Measured in degrees from the base ray, and rotated by its negative in GetPoint.
        /// </summary>
        [AutomatedProperty(DefaultValue = 90d, IsNotNull = true)]
        [UpdatesVisuals]
        public double Angle
        {
            get { return (double)GetValue(AnglePropertyKey); }
            set { SetValue(AnglePropertyKey, value); }
        }
        public static readonly AutomatedPropertyKey AnglePropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Radius of the dimension arc, which is also the distance from StartPoint to each arrow
        /// tip.
        /// </summary>
        [AutomatedProperty(DefaultValue = 40d, IsNotNull = true)]
        [UpdatesVisuals]
        public double CalloutSize
        {
            get { return (double)GetValue(CalloutSizePropertyKey); }
            set { SetValue(CalloutSizePropertyKey, value); }
        }
        public static readonly AutomatedPropertyKey CalloutSizePropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Both offsets are capped at 20 and at half the base length, so a base 30 long gives 15.
        /// Extension lines start StartIndent from the vertex and run EndOffset past the arc.
        /// </summary>
        protected double StartIndent { get { return Math.Min(20, (EndPoint - StartPoint).Length / 2); } }
        protected double EndOffset { get { return Math.Min(20, (EndPoint - StartPoint).Length / 2); } }

        public override Vector2D TextPosition
        {
            get
            {
                // OutSide anchors the text 40 units sideways from the second ray's arc end. Other
                // kinds anchor it on the bisector, EndOffset beyond the arc.
                switch (Kind)
                {
                    case FloorPlanLinearDimensionKind.OutSide:
                        return GetPerPoint(StartPoint, GetPoint(Angle), 40, true) + TextDisplacement;
                    default:
                        return GetPoint(Angle / 2, CalloutSize + EndOffset) + TextDisplacement;
                }
            }
            set
            {
                switch (Kind)
                {
                    case FloorPlanLinearDimensionKind.OutSide:
                        // The setter subtracts the same anchor the getter adds, so reading back
                        // returns the written point while Kind, Angle and CalloutSize are
                        // unchanged.
                        TextDisplacement = value - GetPerPoint(StartPoint, GetPoint(Angle), 40, true);
                        return;
                    default:
                        TextDisplacement = value - GetPoint(Angle / 2, CalloutSize + EndOffset);
                        return;
                }
            }
        }

        public Vector2D CalloutPoint
        {
            get { return GetPoint(Angle); }
            set
            {
                // Both vectors are relative to StartPoint, which is why the angle is measured at
                // Vector2D.Empty. A zero-length base, or a point on the vertex, leaves Angle and
                // CalloutSize untouched.
                Vector2D v = EndPoint - StartPoint;
                Vector2D vc = value - StartPoint;
                if (v.Length < 1e-9 || vc.Length < 1e-9) return;
                double angleCur = GeometryUtilities.ConvertToDegrees(GeometryUtilities.GetAngleBy3Points(v, Vector2D.Empty, vc));
                // Points on the negative side take the reflex angle, so 90 becomes 270 and the
                // callout can sweep the full turn.
                if (GeometryUtilities.GetAngleOrientation(v, Vector2D.Empty, vc) < 0)
                {
                    angleCur = 360 - angleCur;
                }
                Angle = angleCur;
                // The radius follows the dragged distance but never drops below 1.
                CalloutSize = Math.Max(1, vc.Length);
            }
        }

        public override string DigitalText
        {
            get
            {
                // Shows at most one decimal, so 45 displays as 45° and 22.5 as 22.5°.
                return $"{Angle:0.#}°";
            }
        }

        public Vector2D GetPoint(double alpha)
        {
            return GetPoint(alpha, CalloutSize);
        }

        public FloorPlanAngleDimension()
        {
            TextBackground = FillPattern.White;
        }

        /// <summary>
        /// Returns a point that lies displacement away from end, perpendicular to the start-end
        /// line. isRight picks the side through the sign of the 90 degree rotation.
        /// </summary>
        public Vector2D GetPerPoint(Vector2D start, Vector2D end, double displacement, bool isRight)
        {
            Vector2D result = end;
            Vector2D norm = start - end;
            norm = norm.Rotate(isRight ? Math.PI / 2 : -Math.PI / 2);
            return result + norm.GetReScaleVector(displacement);
        }

        /// <summary>
        /// Rotates the base vector by minus alpha degrees and rescales it to length. When the base
        /// is shorter than 1e-9, every point collapses onto StartPoint.
        /// </summary>
        protected Vector2D GetPoint(double alpha, double length)
        {
            Vector2D v = EndPoint - StartPoint;
            if (v.Length < 1e-9) return StartPoint;
            var result = StartPoint;
            v = EndPoint - StartPoint;
            v = v.Rotate(GeometryUtilities.ConvertToRadians(-alpha));
            return result + v.GetReScaleVector(length);
        }

        public override Rectangle2D GetBoundingBox()
        {
            // The bounds take in the vertex and the two arc ends at CalloutSize. Extension-line
            // overshoot and text lie outside them.
            return GeometryUtilities.CalculateBounds(new Vector2D[] { StartPoint, GetPoint(0), GetPoint(Angle) });
        }

        protected override void DrawContent(IDrawingContext context)
        {
            // Draw ext lines
            DrawingExtensions.DrawLine(this, context, GetPoint(0, StartIndent), GetPoint(0, CalloutSize + EndOffset));
            DrawingExtensions.DrawLine(this, context, GetPoint(Angle, StartIndent), GetPoint(Angle, CalloutSize + EndOffset));

            // Draw arrows
            Vector2D p0 = GetPoint(0, CalloutSize);
            Vector2D p1 = GetPoint(Angle, CalloutSize);
            switch (Kind)
            {
                case FloorPlanLinearDimensionKind.InnerSide:
                    // The large-arc flag is set from 180 degrees upward, so reflex angles take the
                    // long way round. Each arrow is aimed from a point 1 degree back along the arc
                    // onto its end, so it follows the arc.
                    DrawingExtensions.DrawArc(this, context, p0, p1, 0, Angle >= 180, CalloutSize, CalloutSize, DrawingSweepDirection.Clockwise, DrawingContextExtensions.GetPen(this));
                    DrawArrow(context, GetPoint(1, CalloutSize), GetPoint(0, CalloutSize));
                    DrawArrow(context, GetPoint(Angle - 1, CalloutSize), GetPoint(Angle, CalloutSize));
                    break;
                case FloorPlanLinearDimensionKind.OutSide:
                    // Each outside arrow is ArrowLength long and points at its arc end from the
                    // side. The false/true flags put the two arrows on opposite perpendicular
                    // sides.
                    DrawArrow(context, GetPerPoint(StartPoint, p0, ArrowLength, false), p0);
                    DrawArrow(context, GetPerPoint(StartPoint, p1, ArrowLength, true), p1);
                    break;
            }

            // Draw text
            DrawingExtensions.DrawCentralText(context, ActualText, GetTextAngle(), TextPosition, TextAlign.Center, DrawingContextExtensions.GetFont(this), TextFill, TextBackground, null);
        }

        public ConnectionPort CalloutPort
        {
            get
            {
                // The port is looked up by name on first use and then cached. This depends on
                // RegisterPorts having added a port under calloutPortName.
                if (calloutPort == null)
                    calloutPort = Ports[calloutPortName];
                return calloutPort;
            }
        }
        private ConnectionPort calloutPort;
        private const string calloutPortName = "callout";

        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            // The port's position is read live from CalloutPoint. Moving a connected connector
            // feeds back through OnUpdateCalloutPort.
            RegisterPort(new PointPort(this, calloutPortName, () => CalloutPoint, () => 0, OnUpdateCalloutPort));
        }

        private void OnUpdateCalloutPort(Connector c)
        {
            Vector2D newDec = c.GetMasterPoint();
            // Updating only when the master point has moved more than 1e-9 stops an unmoved
            // connector from rewriting Angle and CalloutSize and calling OnUpdatePort.
            if ((newDec - CalloutPoint).Length > 1e-9)
            {
                CalloutPoint = newDec;
                OnUpdatePort();
            }
        }

    }

}
