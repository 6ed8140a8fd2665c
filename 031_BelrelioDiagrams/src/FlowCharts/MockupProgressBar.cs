/*
 * Draws a progress bar: a track Thickness wide along Orientation, filled with rounded blocks every
 * Step up to RelativePosition of the length.
 */
using Belrelio.Serialization;
using static System.Math;

namespace Belrelio.Diagrams.FlowCharts {
    [StoredClass("Mockup.ProgressBar")]
    public class MockupProgressBar : MockupScrollBase {
        protected double Thickness => 10;

        protected double Step => Min(20, Size[Orientation] / 3.1);

        protected override void DrawContent(Drawing.IDrawingContext context) {
            this.DrawRectangle(context, GetPoint(0, -Thickness / 2), new Vector2D(Orientation, Size[Orientation], Thickness), ForeFill, 0);
            // Stops on zero length, which DrawUnit divides by.
            if (Size[Orientation] < 1E-09) return;
            // Step is at most length/3.1, so short bars hold three whole blocks at full progress;
            // length 100 at 0.5 gives Step 20 and blocks at 0 and 20 only.
            for (double cur = 0; cur + Step < Size[Orientation] * RelativePosition; cur += Step) {
                DrawUnit(context, cur);
            }
        }

        private void DrawUnit(Drawing.IDrawingContext context, double cur) {
            double delta = (cur + 0.1 * Step) / Size[Orientation];
            this.DrawRectangle(context, GetPoint(delta, -Thickness * 0.3), 
                new Vector2D(Orientation, Step * 0.6, Thickness * 0.8), Thickness * 0.3);
        }

    }
}
