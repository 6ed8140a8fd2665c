/*
 * Shared base for floor-plan dimensions: it supplies arrow drawing, unit conversion for measured
 * values and the choice between user text and the computed DigitalText that subclasses provide.
 */
using Belrelio.Drawing;
using System;

namespace Belrelio.Diagrams.FloorPlans
{
    public abstract class FloorPlanDimensionBase : TextConnectionBase
    {
        public abstract String DigitalText { get; }

        protected virtual double ArrowLength
        {
            get { return 20; }
        }

        protected FloorPlanDimensionBase()
        {
            StyleName = "Indicator";
        }

        protected void DrawArrow(IDrawingContext context, Vector2D start, Vector2D end, bool onlyCap = false)
        {
            // Heads are a third of ArrowLength, with barbs turned 30 degrees either side of the
            // line back toward start; onlyCap draws just the filled head.
            double dx = ArrowLength / 3;
            Vector2D p = end + (start - end).GetReScaleVector(dx).Rotate(Math.PI / 6);
            Vector2D q = end + (start - end).GetReScaleVector(dx).Rotate(-Math.PI / 6);
            if (!onlyCap)
                DrawingExtensions.DrawLine(this, context, start, end);
            // arrow
            DrawingExtensions.DrawPolygon(this, context, new[] { end, p, q }, Stroke);
        }
        

        protected double ConvertToDrawingUnit(double unit)
        {
            // Without an ancestor Page the value is returned unconverted and unscaled.
            Page page = this.GetAncestor<Page>();
            if (page != null)
                return MeasureUnit.DefaultUnit.ConvertTo(page.DrawingMeasureUnit, unit) * page.Scale;
            return unit;
        }

        public virtual Vector2D TextPivot
        {
            get { return new Vector2D(0.5, 0.5); }
        }

        public string ActualText
        {
            get { return !StringHelper.IsNullOrWhiteSpace(Text) ? Text : DigitalText; }
        }
    }
}
