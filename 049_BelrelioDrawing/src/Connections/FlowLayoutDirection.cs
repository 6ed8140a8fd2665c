namespace Belrelio.Drawing.Connections;

/// <summary>
/// The way the layers of a flow layout follow one another.
/// </summary>
public enum FlowLayoutDirection
{
    LeftToRight,
    TopToBottom,
    RightToLeft,
    BottomToTop,
    // the names the flow chart model uses
    LeftRight = LeftToRight,
    TopBottom = TopToBottom,
    RightLeft = RightToLeft,
    BottomTop = BottomToTop
}
