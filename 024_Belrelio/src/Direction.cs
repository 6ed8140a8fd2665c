/*
 * Names the two axes; Left and Right both equal X, Up and Down both equal Y.
 */
namespace Belrelio
{
    public enum Direction
    {
        X,
        Y,
        Horizontal = X,
        Vertical = Y,
        Left = X,
        Right = X,
        Up = Y,
        Down = Y
    }
}
