namespace Belrelio.Drawing;

/// <summary>
/// Symbol that a SymbolLineCap draws at a line end.
/// </summary>
public enum LineCapSymbol
{
    None,
    Arrow1,
    Arrow2,
    Arrow3,
    Arrow4,
    Arrow5,
    Circle,
    Strikethrough,
    DoubleStrikethrough,
    Cross,
    Fork,
    Diamond,
    Triangle,
    Square,
    Dash,
    DoubleDash,
    TripleDash,
    DoubleArrow
}
