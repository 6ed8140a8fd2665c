/*
 * Draws a mockup progress bar: a track of thickness 10 along Orientation, then a row of unit
 * blocks covering the share of the length given by RelativePosition.
 */
using System;
using System.Linq;
using Belrelio;
using Belrelio.Diagrams;
using Belrelio.Diagrams.AdvancedShapes;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass ("Mockup.ProgressBar")]
    public class MockupProgressBar:MockupScrollBase
    {
        protected double Thickness
        {
            get { return 10; }
        }

        protected double Step
        {
            // The step is 20 at most, otherwise length/3.1, so a full bar still fits three units
            // when it is short.
            get { return Math.Min(20.0,Size[Orientation]/3.1); }
        }

        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawRectangle (context, GetPoint (0, -Thickness/2, 0), new Vector2D (Orientation, Size [Orientation], Thickness), ForeFill);
            // A zero-length bar draws only the track, since DrawUnit divides by the length.
            if (Size[Orientation] < 1e-9)
                return;
            double cur = 0;
            var end = Size [Orientation]*RelativePosition;
            // Only units whose whole step ends before the filled length are drawn. Example: length
            // 100 and position 0.5 give step 20 and end 50, so units are drawn at 0 and 20 only.
            while (cur + Step < end)
            {
                DrawUnit (context, cur);
                cur += Step;
            }
        }

        void DrawUnit (IDrawingContext context, double cur)
        {
            // Each unit starts 10% into its step and is 60% of the step long, which leaves gaps
            // between units. The offset is turned into a fraction of the length because GetPoint
            // is called with fractions here.
            var position = (cur + Step * 0.1) / Size [Orientation];
            this.DrawRectangle (context, GetPoint (position, -Thickness * 0.3, 0), new Vector2D (Orientation, Step * 0.6, Thickness * 0.8), Thickness * 0.3);
        }
    }
}
