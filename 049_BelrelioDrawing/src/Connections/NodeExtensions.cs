/*
 * Picks one connection point on a node as the extreme in a given direction by scanning its point
 * ports and sampled positions on its ellipse ports. Each public method passes an X or Y comparison
 * to the shared search. The search keeps the first candidate and replaces it only when a later one
 * compares strictly better, so ties keep the earlier point.
 */
using System;

namespace Belrelio.Drawing.Connections;

public static class NodeExtensions
{
    /// <summary>
    /// Returns null when the node has no point or ellipse ports; other port kinds are ignored.
    /// </summary>
    private static ConnectionPoint GetBestConnectionPoint(this INode element, Func<Vector2D, Vector2D, bool> comparator)
    {
        ConnectionPoint bestCp = null;

        foreach (ConnectionPort cp in element.GetKnownPorts())
        {
            if (cp is PointPort portCp)
            {
                if (bestCp == null || comparator(portCp.Point, bestCp.GetPoint()))
                {
                    bestCp = new ConnectionPoint(portCp);
                }

                continue;
            }

            if (cp is EllipsePort ellipseCp)
            {
                // Samples the ellipse at parameters 0, 15 and so on up to 345, which is 24
                // positions, so the result is the best sample rather than the exact extreme.
                for (int a = 0; a < 360; a += 15)
                {
                    EllipsePortParameter ellipsePortParameter = new EllipsePortParameter(a);
                    ConnectionPoint point = new ConnectionPoint(ellipseCp, ellipsePortParameter);

                    if (bestCp == null || comparator(point.GetPoint(), bestCp.GetPoint()))
                    {
                        bestCp = point;
                    }
                }
            }
        }

        return bestCp;
    }

    public static ConnectionPoint GetLeftConnectionPoint(this INode element)
    {
        // Keeps the candidate with the smallest X.
        return element.GetBestConnectionPoint((a, b) => a.X < b.X);
    }

    public static ConnectionPoint GetRightConnectionPoint(this INode element)
    {
        return element.GetBestConnectionPoint((a, b) => a.X > b.X);
    }

    public static ConnectionPoint GetTopConnectionPoint(this INode element)
    {
        return element.GetBestConnectionPoint((a, b) => a.Y < b.Y);
    }

    public static ConnectionPoint GetBottomConnectionPoint(this INode element)
    {
        return element.GetBestConnectionPoint((a, b) => a.Y > b.Y);
    }
}
