/*
 * Draws a lamp in a 10 by 8 element as a filled small circle crossed by two diagonals.
 */
using System;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
    [StoredClass("Circuits.Lamp")]
    public class Lamp : CircuitLinearElement
    {
        protected override Vector2D ElementSize
        {
            get { return new Vector2D(10, 8); }
        }


        protected override void DrawElement(IDrawingContext context, Drawing.Pen pen)
        {
            DrawSmallCircle(context, pen, Fill);
            // l = 4·cos 45° ≈ 2.83, so each diagonal's ends lie on a radius-4 circle about the
            // centre, at the 45° directions.
            double l = 4 * Math.Cos(Math.PI / 4);
            context.DrawLine(P(l, l), P(-l, -l), pen);
            context.DrawLine(P(l, -l), P(-l, l), pen);
        }
    }
}
