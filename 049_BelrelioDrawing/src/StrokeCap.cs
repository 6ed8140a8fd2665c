namespace Belrelio.Drawing;

/// <summary>
/// Shape drawn at the open ends of a stroke. The lower-case names are the SVG stroke-linecap
/// values.
/// </summary>
public enum StrokeCap
{
    Butt,
    Round,
    Square,
    Flat = Butt
}
