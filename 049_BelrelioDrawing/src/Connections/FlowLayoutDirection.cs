namespace Belrelio.Drawing.Connections;

/// <summary>
/// The way the layers of a flow layout follow one another.
/// </summary>
public enum FlowLayoutDirection
{
    LeftToRight,
    TopToBottom,
    RightToLeft,
    BottomToTop
}
