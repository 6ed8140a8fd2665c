/*
 * Path fill rules, even-odd or nonzero; NonZeroWinding is an alias of Nonzero.
 */
namespace Belrelio.Drawing;

public enum DrawingFillRule
{
    EvenOdd,
    Nonzero,
    NonZeroWinding = Nonzero
}
