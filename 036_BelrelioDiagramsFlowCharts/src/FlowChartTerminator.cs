using System;

using Belrelio;
using Belrelio.Drawing;
using Belrelio.Serialization;
using Belrelio.Diagrams;
using Belrelio.Annotations;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a terminator to be presented with arc.
    /// </summary>
    [StoredClass("FlowCharts.Terminator")]
    public class FlowChartTerminator : TextBlockBase
    {
        /// <summary>
        /// Gets actual margins to be applied to the text.
        /// </summary>
        /// <value>The text margins.</value>
        public override Margins TextMargins => new Margins(Displacement * 0.8, Displacement * 0.8, 4, 4);

        /// <summary>
        /// Gets the actual displacement of the beziér-curve.
        /// </summary>
        /// <value>The displacement of the curve.</value>
        protected double Displacement
        {
            get
            {
                var size = Size;
                // The end caps take at most half the height, so they stay round, and at most a
                // third of the width, so there is room for a straight middle. For example, a
                // 120×40 shape gives min(20, 40) = 20.
                return Math.Min(size.Y / 2, Size.X / 3);
            }
        }

        /// <summary>
        /// Draws the content.
        /// </summary>
        /// <param name="context">The context.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            var displacement = Displacement;

            var pathGeoemtry = new DrawingPathGeometry(new Vector2D(displacement, 0));

            pathGeoemtry.AddLine(new Vector2D(Size.X - displacement, 0));
            // A control offset of 1.3 × displacement makes the cubic bulge to about 0.975 ×
            // displacement past the join point, which lands roughly at the shape's edge.
            pathGeoemtry.AddCubicBezier(new Vector2D(Size.X - displacement + displacement * 1.3, 0), new Vector2D(Size.X - displacement + displacement * 1.3, Size.Y), new Vector2D(Size.X - displacement, Size.Y));
            pathGeoemtry.AddLine(new Vector2D(displacement, Size.Y));
            pathGeoemtry.AddCubicBezier(new Vector2D(displacement - displacement * 1.3, Size.Y), new Vector2D(displacement - displacement * 1.3, 0), new Vector2D(displacement, 0));

            this.DrawGeometry(context, pathGeoemtry);
        }
    }
}
