namespace Belrelio.Drawing;

/// <summary>
/// Which control point of a path point: the one toward the previous point or the next one.
/// </summary>
public enum PathControlPointKind
{
    Previous,
    Next
}
