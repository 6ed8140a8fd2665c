namespace Belrelio.Drawing.Connections;

/// <summary>
/// The quarter, seen from the source node, where the annealing layout prefers to put the target
/// of a connection: Far is towards greater x or y, Near towards smaller. None prefers no quarter.
/// </summary>
public enum PreferedLayoutDirection
{
    None,
    FarFar,
    FarNear,
    NearFar,
    NearNear
}
