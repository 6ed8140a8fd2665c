/*
 * Abstract base for objects that report whether they intersect a rectangle.
 */
namespace Belrelio.Drawing
{
    public abstract class HitConteiner
    {
        public abstract bool HitTest(Rectangle2D rectangle);
    }
}
