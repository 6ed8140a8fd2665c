/*
 * Draws a single family of parallel lines at the fill's angle. It can first paint a background
 * rectangle 5 units larger than the pattern on every side.
 */
using Belrelio.Serialization;

namespace Belrelio.Drawing
{
    [StoredClass("LineHatch")]
    public sealed class LineHatch : LineHatchTypeBase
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
        }
    }
}
