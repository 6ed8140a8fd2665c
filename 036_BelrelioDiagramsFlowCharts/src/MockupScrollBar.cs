using System;

using Belrelio;
using Belrelio.Drawing;
using Belrelio.Serialization;
using Belrelio.Diagrams;
using Belrelio.Diagrams.Mockup;
using Belrelio.Annotations;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents an object intended to show scrollind positions.
    /// </summary>
    [StoredClass("Mockup.Scroll")]
    public class MockupScrollBar : MockupScrollBase
    {
        /// <summary>
        /// Gets the thickness of the scroll bar however it's orientated.
        /// </summary>
        protected double Thickness => 15;

        /// <summary>
        /// Gets the actual size of arrows placed at the ends of the scroll bar.
        /// </summary>
        /// <value>The size of the arrow.</value>
        protected double ArrowSize => Math.Min(Thickness, Size[Orientation] / 4);

        /// <summary>
        /// Gets the actual width of the scrolling surface.
        /// </summary>
        /// <value>The width of the scroll.</value>
        protected double ScrollSize => Math.Min(2 * Thickness, Size[Orientation] * 0.3);

        /// <summary>
        /// Gets the relative distance to draw the scrolling surface at for indent equal to zero.
        /// </summary>
        protected double RelativeControlIndent
        {
            get
            {
                var size = Size;
                // Guards against dividing by a zero or near-zero length along the orientation;
                // with no length there is no indent.
                if (size[Orientation] < 1e-9)
                {
                    return 0;
                }

                // This is the distance from the bar's end to the thumb center when the thumb rests
                // against the arrow: the arrow size plus half the thumb.
                var result = ArrowSize + (ScrollSize / 2);
                // The result is capped at 0.5 so the clamp range [indent, 1 - indent] never
                // inverts. For a length of 100, the arrow is min(15, 25) = 15 and the thumb is
                // min(30, 30) = 30, giving 30/100 = 0.3.
                return Math.Min(0.5, result / Size[Orientation]);
            }
        }

        /// <summary>
        /// Gets or sets the relative position of the scrolling surface.
        /// </summary>
        public override double RelativePosition
        {
            // The thumb position is clamped so the thumb never overlaps the end arrows.
            get => MathUtilities.Clamp(Position, RelativeControlIndent, 1 - RelativeControlIndent);
            set => base.RelativePosition = MathUtilities.Clamp(value, RelativeControlIndent, 1 - RelativeControlIndent);
        }

        /// <summary>
        /// Draws the content.
        /// </summary>
        /// <param name="context">The <see cref="IDrawingContext"/> to be used for drawing.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawRectangle(context, GetPoint(0, -Thickness / 2, 0), new Vector2D(Orientation, Size[Orientation], Thickness), ForeFill, 0);
            DrawArrow(context, GetPoint(0, -Thickness / 2, 0), new Vector2D(Orientation, ArrowSize, Thickness), -1);
            // The second arrow is placed at the far end, shifted back by its own size so it stays
            // inside the bar; the sign flips it to point the other way.
            DrawArrow(context, GetPoint(1, -Thickness / 2, -ArrowSize), new Vector2D(Orientation, ArrowSize, Thickness), 1);

            DrawScroll(context);
        }

        private void DrawArrow(IDrawingContext context, Vector2D location, Vector2D size, int sign)
        {
            var center = location + (size / 2);
            // Draws the arrow's inner edge. Multiplying by sign mirrors it to the correct side for
            // the far-end arrow.
            this.DrawLine(context, center + new Vector2D(Orientation, -size[Orientation] / 2, +size[Orientation2] / 2) * sign, center + new Vector2D(Orientation, -size[Orientation] / 2, -size[Orientation2] / 2) * sign);
            var points = new[]
            {
                center + new Vector2D(Orientation, ArrowSize * 0.3, 0) * sign,
                center + new Vector2D(Orientation, -ArrowSize * 0.3, Thickness * 0.35) * sign,
                center + new Vector2D(Orientation, -ArrowSize * 0.3, -Thickness * 0.35) * sign
            };
            this.DrawPolygon(context, Fill, points);
        }

        private void DrawScroll(IDrawingContext context)
        {
            // The last offset of -ScrollSize/2 centers the thumb on RelativePosition along the
            // bar.
            var controlCenter = GetPoint(RelativePosition, -Thickness * 0.3, -ScrollSize / 2);
            var size = new Vector2D(Orientation, ScrollSize, Thickness * 0.6);
            this.DrawRectangle(context, controlCenter, size, 0);
        }
    }
}
