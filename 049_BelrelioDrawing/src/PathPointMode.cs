namespace Belrelio.Drawing;

/// <summary>
/// How the two control points of a path point move together. Independent handles move apart,
/// Smooth keeps them on one line, Symmetric also keeps their lengths equal, and Segment makes
/// the part to the next point a straight line.
/// </summary>
public enum PathPointMode
{
    Independent,
    Smooth,
    Symmetric,
    Segment,
    Linear = Segment,
    Line = Segment,
    Sharp = Segment,
    Corner = Segment
}
