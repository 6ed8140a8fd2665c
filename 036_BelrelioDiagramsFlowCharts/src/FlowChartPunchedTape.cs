/*
 * Draws a punched tape: straight vertical sides joined by wavy top and bottom edges made of
 * quadratic Béziers. Displacement sets the wave height, and RegisterPorts adds top and bottom
 * ports on the waves.
 */
using System;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("FlowCharts.PunchedTape")]
    public class FlowChartPunchedTape : TextBlockBase
    {
        protected double Displacement
        {
            // The wave height is a quarter of the smaller side; for an 80×40 tape it is 10.
            get { return Math.Min(Size.Y/4, Size.X/4); }
        }

        public override Margins TextMargins
        {
            get { return new Margins(4, 4, Displacement, Displacement); }
        }

        protected override void DrawContent(IDrawingContext context)
        {
            double y = Displacement;
            // The straight sides run from y/2 to Size.Y − y/2. Each Bézier's control point sits y
            // away from that line, and a quadratic curve reaches half that offset at its middle.
            // As a result, the waves stay between 0 and Size.Y; with y = 10 and height 40, the
            // sides span 5–35.
            var geometry = new DrawingPathGeometry(new Vector2D(0, y/2));
            geometry.AddLine(new Vector2D(0, y/2 + Size.Y - y));
            geometry.AddQuadraticBezier(new Vector2D(Size.X/4, y/2 + Size.Y), new Vector2D(Size.X/2, y/2 + Size.Y - y));
            geometry.AddQuadraticBezier(new Vector2D(Size.X/2 + Size.X/4, y/2 + Size.Y - y - y),
                                        new Vector2D(Size.X, y/2 + Size.Y - y));
            geometry.AddLine(new Vector2D(Size.X, y/2));
            geometry.AddQuadraticBezier(new Vector2D(Size.X - Size.X/4, y/2 - y), new Vector2D(Size.X/2, y/2));
            geometry.AddQuadraticBezier(new Vector2D(Size.X/4, y/2 + y), new Vector2D(0, y/2));
            DrawingExtensions.DrawGeometry(this, context, geometry);
        }

        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            // Both ports sit at half the width, where each wave passes through its baseline, so
            // they lie exactly on the drawn outline.
            RegisterPort("bottom", () => new Vector2D(Size.X / 2, Size.Y - Displacement/2), 90);
            RegisterPort("top", () => new Vector2D(Size.X / 2, Displacement / 2), 270);
        }
    }
}
