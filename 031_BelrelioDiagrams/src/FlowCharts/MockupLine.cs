/*
 * Draws a straight line along Orientation through the middle of the cross axis, from one end of
 * the element to the other.
 */
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts {
    [StoredClass("Mockup.Line")]
    public class MockupLine : MockupLineBase {
        protected override void DrawContent(Drawing.IDrawingContext context) {
            this.DrawLine(context, GetPoint(0), GetPoint(1));
        }

        protected Vector2D GetPoint(double p) {
            return new Vector2D(Orientation, Size[Orientation] * p, Size[Orientation2] / 2);
        }

        public MockupLine() : base() { }
    }
}
