/*
 * Fifteen text placement options; Middle and Center are separate values here, unlike in TextAlign
 * and VAlign.
 */
namespace Belrelio.Drawing
{
    public enum TextPlacement
    {
        Inside,
        Below,
        Normal,
        Default,
        Middle,
        Center,
        Bottom,
        BelowCenter,
        RightTop,
        Anchored,
        Arbitrarily,
        InBounds,
        InsideBounds,
        Overlay,
        Separate
    }
}
