/*
 * Geometry fill rules, even-odd or nonzero; EvenOdd has value 0.
 */
namespace Belrelio.Drawing
{
    public enum DrawingFillRule
    {
        EvenOdd,
        Nonzero
    }
}
