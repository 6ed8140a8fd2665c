/*
 * Lets an element be shifted by a two-dimensional offset through Move.
 */
namespace Belrelio.Animations
{
    public interface IAnimationElement
    {
        void Move(Vector2D delta);
    }
}
