/*
 * Vertical alignment; Center is an alias of Middle.
 */
namespace Belrelio.Drawing
{
    public enum VAlign
    {
        Top,
        Middle,
        Bottom,
        Center = Middle
    }
}
