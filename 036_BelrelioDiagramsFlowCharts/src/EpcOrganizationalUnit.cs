/*
 * Draws an ellipse filling the block, plus a vertical chord at one sixth of the width whose ends
 * lie on the ellipse.
 */
using System;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Epc.OrganizationalUnit")]
    public class EpcOrganizationalUnit : TextBlockBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawEllipse(context, Vector2D.Empty, Size);
            // A zero-area block gets no chord, because the ellipse equation divides by the
            // half-axes.
            if (Size.X * Size.Y > 1e-9)
            {
                var a = Size.X / 2;
                var b = Size.Y / 2;
                var c = Size.X / 2;
                var d = Size.Y / 2;
                var x = Size.X / 6;
                // Solves (x-c)²/a² + y²/b² = 1 for the half-height y at x. Example: a 60 by 40
                // block gives x=10 and y ≈ 14.9, so the line runs from about 5.1 to 34.9.
                var y = Math.Sqrt((1 - (x - c) * (x - c) / a / a) * b * b);
                this.DrawLine (context, new Vector2D (x, d - y), new Vector2D (x, d + y));
            }
        }
    }
}
