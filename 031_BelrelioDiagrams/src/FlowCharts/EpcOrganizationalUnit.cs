/*
 * Draws an ellipse filling the bounds with a vertical chord at one sixth of the width that ends on
 * the ellipse.
 */
using Belrelio.Drawing;
using System;

namespace Belrelio.Diagrams.FlowCharts
{
    [Serialization.StoredClass("Epc.OrganizationalUnit")]
    public class EpcOrganizationalUnit : TextBlockBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawEllipse(context, Vector2D.Empty, Size);

            // Zero-area bounds skip the chord, which avoids dividing by a zero semi-axis.
            if (Size.X * Size.Y > 1.0e-9)
            {
                double semiMajor = Size.X / 2, semiMinor = Size.Y / 2;
                double center = Size.X / 2, middle = Size.Y / 2;
                double left = Size.X / 6;
                // Half-height of the ellipse at x = left: with 120×60, left is 20, y = sqrt(1 −
                // 1600/3600)·30 ≈ 22.4, so the chord spans 7.6 to 52.4.
                double y = Math.Sqrt((1 - (left - center) * (left - center) / semiMajor / semiMajor) * semiMinor * semiMinor);
                this.DrawLine(context, new Vector2D(left, middle - y), new Vector2D(left, middle + y));
            }
        }
    }
}
