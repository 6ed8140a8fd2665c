/*
 * Draws a grid hatch: two families of parallel lines, one at the fill's angle and one turned 90
 * degrees. They can be drawn over a background rectangle that reaches 5 units past the pattern on
 * every side.
 */
using Belrelio.Serialization;

namespace Belrelio.Drawing
{
    [StoredClass("GridHatch")]
    public sealed class GridHatch : LineHatchTypeBase
    {
        public override void Draw(IDrawingContext context, HatchFill fill, bool paintBackground)
        {
            var size = GetPatternSize(fill);
            if (paintBackground)
            {
                context.DrawRectangle(new Vector2D(-5, -5), size + new Vector2D(10, 10), 0, new SolidFill(fill.BackgroundColor), null);
            }
            var pen = new Pen(new SolidFill(fill.HatchColor), fill.Thickness);
            DrawLine(pen, size, fill.Step, fill.Angle, context);
            DrawLine(pen, size, fill.Step, fill.Angle + 90, context);
        }
    }
}
