/*
 * Horizontal text alignment; Middle is an alias of Center.
 */
namespace Belrelio.Drawing
{
    public enum TextAlign
    {
        Left,
        Center,
        Right,
        Middle = Center
    }
}
