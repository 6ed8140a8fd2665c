/*
 * Draws a sequential-access storage symbol: an arc of Radius about the element's center, left open
 * at pb and continued by a short straight tail through pc to pd.
 */
using System;
using Belrelio.Serialization;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("FlowCharts.SequentialAccessStorage")]
    public class FlowChartSequentialAccessStorage : SquareTextBlockBase
    {
        protected double Displacement
        {
            get { return Radius / 4; }
        }

        protected override void DrawContent(IDrawingContext context)
        {
            var a = Displacement;
            var r = Radius;

            var sx = Size.X;
            var sy = Size.Y;

            var cx = sx / 2;
            var cy = sy / 2;
            
            // chord is the X offset of the circle point lying Displacement nearer the center than
            // pa; with r 40 and a 10 it is sqrt(1600 - 900) ≈ 26.5. The arc sweeps the full turn
            // less the angle between pa and pb seen from the center.
            var chord = Math.Sqrt(r * r - (r - a) * (r - a));
            var angle = 2 * Math.PI - Math.Atan2(chord, r - a);

            var pa = new Vector2D(cx, cy + r);
            var pb = new Vector2D(cx + chord, cy + r - a);

            var pc = new Vector2D(cx + chord + a, cy + r - a);
            var pd = new Vector2D(cx + chord + a, cy + r);

            var radius = new Vector2D(r, r);
            var geometry = new DrawingPathGeometry(pa);
            geometry.AddArc(radius, angle, 1, 1, pb);
            geometry.AddPolyLine(pc, pd);
            this.DrawGeometry(context, geometry);
        }
    }
}
