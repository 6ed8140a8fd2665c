namespace Belrelio.Drawing;

/// <summary>
/// Shape drawn where two stroke segments meet. The lower-case names are the SVG stroke-linejoin
/// values.
/// </summary>
public enum StrokeJoin
{
    Miter,
    Round,
    Bevel
}
