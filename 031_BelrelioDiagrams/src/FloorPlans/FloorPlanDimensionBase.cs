/*
 * Shared base for floor plan dimensions. It sets the Indicator style, draws arrows sized from
 * ArrowLength, converts lengths into the page's drawing unit, and chooses between user text and
 * the computed DigitalText. OnLayout repaints when the shown text changes.
 */
using System;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans
{
    public abstract class FloorPlanDimensionBase : TextConnectionBase
    {

        private string oldText = string.Empty;

        protected FloorPlanDimensionBase()
        {
            StyleName = "Indicator";

        }

        protected virtual double ArrowLength
        {
            get { return 20; }
        }

        protected void DrawArrow(IDrawingContext context, Vector2D start, Vector2D end, bool onlyCap = false)
        {
            // Each cap arm is a third of ArrowLength (about 6.67 by default) and is swung 30
            // degrees either side of the shaft, back toward start. onlyCap skips the shaft when
            // the caller draws the line itself.
            double capX = ArrowLength / 3;
            Vector2D p1 = end + (start - end).GetReScaleVector(capX).Rotate(30 * Math.PI / 180);
            Vector2D p2 = end + (start - end).GetReScaleVector(capX).Rotate(-30 * Math.PI / 180);
            if (!onlyCap)
                DrawingExtensions.DrawLine(this, context, start, end);
            DrawingExtensions.DrawPolygon(this, context, new Vector2D[] { end, p1, p2 }, Stroke);
        }


        public abstract string DigitalText { get; }

        protected double ConvertToDrawingUnit(double unit)
        {
            // Without a Page ancestor, the length is returned unconverted.
            Page page = this.GetAncestor<Page>();
            if (page != null)
            {
                return MeasureUnit.DefaultUnit.ConvertTo(page.DrawingMeasureUnit, unit) * page.Scale;
            }
            return unit;
        }

        public virtual Vector2D TextPivot
        {
            get { return new Vector2D(0.5, 0.5); }
        }

        public string ActualText
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(Text))
                    return Text;
                return DigitalText;
            }
        }

        protected internal override void OnLayout()
        {
            base.OnLayout();
            // DigitalText follows geometry, so a layout pass can change the shown text with no
            // property change. Comparing against the last seen text repaints only when it differs.
            if (ActualText != oldText)
            {
                oldText = ActualText;
                Invalidate(InvalidateMode.OnlySelf);
            }
        }
    }
}
