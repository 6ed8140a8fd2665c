/*
 * Shared sizing and line drawing for line-based hatches. k sets both the tile size in steps and
 * the number of lines drawn, which is 2k+1.
 */
using Belrelio.Serialization;
using System;

namespace Belrelio.Drawing
{
    public abstract class LineHatchTypeBase : HatchType
    {
        protected int k = 5;

        public override Vector2D GetPatternSize(HatchFill fill)
        {
            if (fill.Angle % 90 == 0)
            {
                return new Vector2D(fill.Step, fill.Step) * k;
            }
            else
            {
                // Any angle that is not a multiple of 90 uses the 45-degree spacing factor. Step
                // 10 gives about 70.7 per side with k at 5, against 50 at 0 or 90 degrees.
                return new Vector2D(fill.Step / Math.Cos(Math.PI / 4), fill.Step / Math.Cos(Math.PI / 4)) * k;
            }
        }

        protected void DrawLine(Pen pen, Vector2D size, double step, int angle, IDrawingContext context)
        {
            var center = size / 2;
            var dir = Vector2D.FromPolar(2 * size.X, GeometryUtilities.ConvertToRadians(angle));
            var step1 = Vector2D.FromPolar(step, GeometryUtilities.ConvertToRadians(angle + 90));
            for (int i = -k; i <= k; i++)
            {
                var v1 = center - dir + step1 * i;
                var v2 = center + dir + step1 * i;
                context.DrawLine(v1, v2, pen);
            }
        }
    }
}
