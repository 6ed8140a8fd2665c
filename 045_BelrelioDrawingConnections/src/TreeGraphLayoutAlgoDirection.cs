/*
 * Internal tree layout flow directions, plus an Auto choice.
 */
namespace Belrelio.Drawing.Connections
{
    internal enum TreeGraphLayoutAlgoDirection
    {
        LeftToRight,
        RightToLeft,
        TopToBottom,
        BottomToTop,
        Auto
    }
}
