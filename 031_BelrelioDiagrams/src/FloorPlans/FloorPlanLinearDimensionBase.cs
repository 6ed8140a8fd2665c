/*
 * Base for straight-line dimensions. Extension lines run from the left and right start callout
 * points out to the left and right end points, and the dimension line joins the two ends.
 * Subclasses fix only the callout direction through CalloutAngleInRadians. Every end is derived
 * from StartPoint, EndPoint and CalloutSize, so by default the measured length is the base's
 * component perpendicular to that direction. Both end setters store a dragged point back as
 * CalloutSize. Text position, text angle, bounds and the displayed length all come from these
 * ends.
 */
using System;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans
{
    public abstract class FloorPlanLinearDimensionBase : FloorPlanDimensionBase
    {
        [AutomatedProperty(DefaultValue = 40d, IsNotNull = true)]
        [UpdatesVisuals]
        public double CalloutSize
        {
            get { return (double)GetValue(CalloutSizePropertyKey); }
            set { SetValue(CalloutSizePropertyKey, value); }
        }
        public static readonly AutomatedPropertyKey CalloutSizePropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty(DefaultValue = FloorPlanLinearDimensionKind.InnerSide, IsNotNull = true)]
        [UpdatesVisuals]
        public FloorPlanLinearDimensionKind Kind
        {
            get { return (FloorPlanLinearDimensionKind)GetValue(KindPropertyKey); }
            set { SetValue(KindPropertyKey, value); }
        }
        public static readonly AutomatedPropertyKey KindPropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Extension lines overshoot the dimension line by this fixed 10 units.
        /// </summary>
        protected double CalloutSizeOver { get { return 10; } }
        protected FloorPlanLinearDimensionBase()
        {
            TextBackground = FillPattern.White;
        }

        /// <summary>
        /// Text displaced at least 40 from the dimension line's midpoint gets a leader line in
        /// DrawContent.
        /// </summary>
        protected double MindDistForTextLineVisible { get { return 40; } }

        public virtual Vector2D LeftStartCalloutPoint { get { return StartPoint; } }
        public virtual Vector2D RightStartCalloutPoint { get { return EndPoint; } }
        public virtual Vector2D LeftEndCalloutPoint
        {
            get
            {
                return StartPoint + Vector2D.FromPolar(CalloutSize, CalloutAngleInRadians);
            }
            set
            {
                // Projects the point onto the unit callout direction, so only movement along that
                // direction counts. A point behind StartPoint gives a negative size, which puts
                // the dimension on the other side.
                CalloutSize = Vector2D.DotProduct(value - StartPoint, Vector2D.FromPolar(1, CalloutAngleInRadians));
            }
        }
        public virtual Vector2D RightEndCalloutPoint
        {
            get
            {
                // Adds to LeftEnd the base vector projected onto the perpendicular of the callout.
                // For example, a horizontal dimension from (0,0) to (30,40) with CalloutSize 40
                // has ends (0,-40) and (30,-40) and measures 30.
                return StartPoint + Vector2D.FromPolar(CalloutSize, CalloutAngleInRadians) +
                    (EndPoint - StartPoint).GetProjection(Vector2D.Empty, Vector2D.FromPolar(1, CalloutAngleInRadians + Math.PI / 2));
            }
            set
            {
                // The left setter's projection works here too, because the right end differs from
                // the left only perpendicular to the callout.
                CalloutSize = Vector2D.DotProduct(value - StartPoint, Vector2D.FromPolar(1, CalloutAngleInRadians));
            }
        }

        public abstract double CalloutAngleInRadians { get; }
        public override Vector2D TextPosition
        {
            get
            {
                return (LeftEndCalloutPoint + RightEndCalloutPoint) / 2 + TextDisplacement;
            }
            set
            {
                TextDisplacement = value - (LeftEndCalloutPoint + RightEndCalloutPoint) / 2;
            }
        }

        public override string DigitalText
        {
            get
            {
                // Shows up to two decimals, adding places below 0.1. For 0.004, log10 is about
                // -2.4 and its floor is -3, so four places display 0.004. A zero length keeps the
                // default format, because its log10 is negative infinity and the dist > 0 guard
                // skips the branch.
                double dist = ConvertToDrawingUnit((LeftEndCalloutPoint - RightEndCalloutPoint).Length);
                string format = "{0:0.##}";
                double factor = Math.Log10(dist);
                if (dist > 0 && factor < -1)
                {
                    format = "{0:0." + new string('#', (int)Math.Abs(Math.Floor(factor)) + 1) + "}";
                }
                return string.Format(format, dist);
            }
        }

        public override Rectangle2D GetBoundingBox()
        {
            return GeometryUtilities.CalculateBounds(new Vector2D[] { LeftStartCalloutPoint, LeftEndCalloutPoint, RightEndCalloutPoint, RightStartCalloutPoint });
        }

        public override double GetTextAngle()
        {
            // The text runs along the dimension line. Angles between 88 and 265 degrees are turned
            // by 180 so the text reads upright, so 100 becomes 280.
            double angle = GeometryUtilities.ConvertToDegrees(CalloutAngleInRadians + Math.PI / 2);
            if (angle > 88 && angle < 265)
            {
                angle += 180;
            }
            return angle;
        }

        protected override void DrawContent(IDrawingContext context)
        {
            var e = LeftEndCalloutPoint;
            var endEnd = RightEndCalloutPoint;
            DrawingExtensions.DrawLine(this, context, LeftStartCalloutPoint, LeftStartCalloutPoint + (e - LeftStartCalloutPoint).IncreaseLength(CalloutSizeOver));
            DrawingExtensions.DrawLine(this, context, RightStartCalloutPoint, RightStartCalloutPoint + (endEnd - RightStartCalloutPoint).IncreaseLength(CalloutSizeOver));
            // Inside arrows need room. With the default ArrowLength of 20 the line must exceed 30;
            // otherwise the arrows are drawn outside, pointing inward.
            if (Kind == FloorPlanLinearDimensionKind.InnerSide && (e - endEnd).Length > 1.5 * ArrowLength)
            {
                DrawingExtensions.DrawLine(this, context, e, endEnd);
                DrawArrow(context, e, endEnd, true);
                DrawArrow(context, endEnd, e, true);
            }
            else
            {
                var a1 = (e - endEnd).GetReScaleVector(ArrowLength);
                var a2 = (endEnd - e).GetReScaleVector(ArrowLength);
                // When both ends coincide, the rescaled vectors are near zero, so the arrows fall
                // back to directions perpendicular to the callout.
                if (a1.Length < 1e-9 || a2.Length < 1e-9)
                {
                    a1 = Vector2D.FromPolar(ArrowLength, CalloutAngleInRadians + Math.PI / 2);
                    a2 = Vector2D.FromPolar(ArrowLength, CalloutAngleInRadians - Math.PI / 2);
                }
                DrawArrow(context, e + a1, e, false);
                DrawArrow(context, (endEnd) + a2, (endEnd), false);
            }
            if (TextDisplacement.Length >= MindDistForTextLineVisible)
                context.DrawLine((e + endEnd) / 2, TextPosition, DrawingContextExtensions.GetPen(this));
            DrawingExtensions.DrawCentralText(context, ActualText, GetTextAngle(), TextPosition, TextAlign.Center, DrawingContextExtensions.GetFont(this), TextFill, TextBackground, null);
        }
    }
}
