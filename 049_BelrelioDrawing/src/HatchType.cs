/*
 * Strategy that a HatchFill hands its pattern-size and drawing requests to.
 */
namespace Belrelio.Drawing
{
    public abstract class HatchType
    {
        public abstract Vector2D GetPatternSize(HatchFill fill);
        public abstract void Draw(IDrawingContext context, HatchFill fill, bool paintBackground = true);
    }
}
