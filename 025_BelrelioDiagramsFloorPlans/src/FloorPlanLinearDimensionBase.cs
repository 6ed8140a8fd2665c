/*
 * Base for straight dimensions measured across a callout direction given by CalloutAngleInRadians.
 * Extension lines leave the two measured points along that direction, and the dimension line joins
 * their ends, CalloutSize out from StartPoint and perpendicular to that direction; its length,
 * converted to drawing units, is the shown value. Both callout end setters turn a dragged point
 * into CalloutSize, and TextPosition is kept as an offset from the dimension line's midpoint.
 */
using Belrelio.Drawing;
using System;

namespace Belrelio.Diagrams.FloorPlans
{
    public abstract class FloorPlanLinearDimensionBase : FloorPlanDimensionBase
    { 
        public static readonly AutomatedPropertyKey CalloutSizePropertyKey = new AutomatedPropertyKey();
    
        [UpdatesVisuals]
        [AutomatedProperty(DefaultValue = 40.0, IsNotNull = true)]
        public double CalloutSize
        {
            get { return (double)GetValue(CalloutSizePropertyKey); }
            set { SetValue(CalloutSizePropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey KindPropertyKey = new AutomatedPropertyKey();
        [AutomatedProperty(DefaultValue = FloorPlanLinearDimensionKind.InnerSide, IsNotNull = true)]
        [UpdatesVisuals]
        public FloorPlanLinearDimensionKind Kind
        {
            get { return (FloorPlanLinearDimensionKind)GetValue(KindPropertyKey); }
            set { SetValue(KindPropertyKey, value); }
        }

        /// <summary>
        /// Extension lines run this far past the dimension line.
        /// </summary>
        protected double CalloutSizeOver
        {
            get { return 10; }
        }

        /// <summary>
        /// Text dragged at least this far from its anchor gets a leader line back to the middle of
        /// the dimension line.
        /// </summary>
        protected double MindDistForTextLineVisible
        {
            get { return 40; }
        }

        protected FloorPlanLinearDimensionBase()
        {
            TextBackground = FillPattern.White;
        }

        public abstract double CalloutAngleInRadians { get; }
        
        public virtual Vector2D LeftStartCalloutPoint
        {
            get { return StartPoint; }
        }

        public virtual Vector2D RightStartCalloutPoint
        {
            get { return EndPoint; }
        }

        public virtual Vector2D LeftEndCalloutPoint
        {
            get { return StartPoint + Vector2D.FromPolar(CalloutSize, CalloutAngleInRadians); }
            // Only the part of the drag along the callout direction counts; dragging to the other
            // side of StartPoint gives a negative CalloutSize.
            set { CalloutSize = Vector2D.DotProduct(value - StartPoint, Vector2D.FromPolar(1, CalloutAngleInRadians)); }
        }

        public virtual Vector2D RightEndCalloutPoint
        {
            get
            {
                // Adds to the left end the part of EndPoint - StartPoint across the callout
                // direction, so the dimension line stays perpendicular to it. E.g. angle 0, Start
                // (0,0), End (30,40) and CalloutSize 40 give ends (40,0) and (40,40), a value of
                // 40 before unit conversion.
                return StartPoint + Vector2D.FromPolar(CalloutSize, CalloutAngleInRadians) +
                       (EndPoint - StartPoint).GetProjection(Vector2D.Empty, Vector2D.FromPolar(1, CalloutAngleInRadians + Math.PI/2));
            }
            // Also measured from StartPoint; the perpendicular part of the point drops out of the
            // dot product, so either end yields the same CalloutSize.
            set { CalloutSize = Vector2D.DotProduct(value - StartPoint, Vector2D.FromPolar(1, CalloutAngleInRadians)); }
        }

        public override Vector2D TextPosition
        {
            get { return (LeftEndCalloutPoint + RightEndCalloutPoint)/2 + TextDisplacement; }
            set { TextDisplacement = value - (LeftEndCalloutPoint + RightEndCalloutPoint) / 2; }
        }

        public override string DigitalText
        {
            get { return String.Format("{0:0.##}", ConvertToDrawingUnit((LeftEndCalloutPoint - RightEndCalloutPoint).Length)); }
        }

        public override Rectangle2D GetBoundingBox()
        {
            return GeometryUtilities.CalculateBounds(new[]
            {
                LeftStartCalloutPoint, LeftEndCalloutPoint, RightEndCalloutPoint, RightStartCalloutPoint
            });
        }

        public override double GetTextAngle()
        {
            double angle = GeometryUtilities.ConvertToDegrees(CalloutAngleInRadians + Math.PI/2);
            // Text runs along the dimension line and is turned 180 degrees when it would read
            // upside down, e.g. 90 becomes 270.
            if (angle > 88 && angle < 265)
                angle += 180;
            return angle;
        }

        protected override void DrawContent(IDrawingContext context)
        {
            Vector2D callOutPoint1 = LeftEndCalloutPoint;
            Vector2D callOutPoint2 = RightEndCalloutPoint;
            DrawingExtensions.DrawLine(this, context, LeftStartCalloutPoint, LeftStartCalloutPoint + (callOutPoint1 - LeftStartCalloutPoint).IncreaseLength(CalloutSizeOver));
            DrawingExtensions.DrawLine(this, context, RightStartCalloutPoint, RightStartCalloutPoint + (callOutPoint2 - RightStartCalloutPoint).IncreaseLength(CalloutSizeOver));
            // OutSide with room for the heads, over 30 units at the default ArrowLength, draws the
            // full line with heads at its ends; every other case draws separate arrows pointing in
            // from outside.
            if ((Kind == FloorPlanLinearDimensionKind.OutSide) && (callOutPoint1 - callOutPoint2).Length > ArrowLength * 1.5)
            {
                DrawingExtensions.DrawLine(this, context, callOutPoint1, callOutPoint2);

                DrawArrow(context, callOutPoint1, callOutPoint2, true);
                DrawArrow(context, callOutPoint2, callOutPoint1, true);
            }
            else
            {

                Vector2D v1;
                Vector2D v2;
                v1 = (callOutPoint1 - callOutPoint2).GetReScaleVector(ArrowLength);
                v2 = (callOutPoint2 - callOutPoint1).GetReScaleVector(ArrowLength);
                // Coincident ends give no direction, so the arrows fall back to the two sides
                // perpendicular to the callout direction.
                if (v1.Length < 1e-9 || v2.Length < 1e-9)
                {
                    v1 = Vector2D.FromPolar(ArrowLength, CalloutAngleInRadians + Math.PI / 2);
                    v2 = Vector2D.FromPolar(ArrowLength, CalloutAngleInRadians - Math.PI / 2);
                }

                DrawArrow(context, callOutPoint1 + v1, callOutPoint1, false);
                DrawArrow(context, callOutPoint2 + v2, callOutPoint2, false);
            }

            if (TextDisplacement.Length >= MindDistForTextLineVisible)
            {
                context.DrawLine((callOutPoint1 + callOutPoint2)/2, TextPosition, this.GetPen());
            }
            DrawingExtensions.DrawCentralText(context, ActualText, GetTextAngle(), TextPosition, this.GetFont(), TextFill, TextBackground);
        }
    }
}
