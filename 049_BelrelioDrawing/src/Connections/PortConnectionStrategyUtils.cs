/*
 * Helpers for picking alternative connection ports on an element. They ask the port's owner for
 * its known ports and then either drop FigurePort entries or keep only PointPort entries. The four
 * side finders share FindAltPointPorts and each scans for an extreme X or Y value, while
 * FindAltSomePointPort dispatches to them by side. A null port or owner yields an empty list, or
 * null from the side finders.
 */
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing.Connections;

public static class PortConnectionStrategyUtils
{
    /// <summary>
    /// Returns the owner's known ports without figure ports. The passed port itself may be in the
    /// result.
    /// </summary>
    public static List<ConnectionPort> FindAltPorts(ConnectionPort port)
    {
        if (port != null && port.Owner != null)
        {
            var knownPorts = port.Owner.GetKnownPorts();
            return knownPorts.
                Where(knownPort => !IsFigurePort(knownPort)).
                ToList();
        }
        return [];
    }

    /// <summary>
    /// A PointPort is returned on its own, so every side finder then returns that same port
    /// whatever the side; any other port is replaced by all PointPorts its owner knows.
    /// </summary>
    public static List<PointPort> FindAltPointPorts(ConnectionPort port)
    {
        if (port is PointPort)
        {
            return [port as PointPort];
        }

        if (port != null &&
            port.Owner != null)
        {
            var knownPorts = port.Owner.GetKnownPorts();
            return knownPorts.OfType<PointPort>().ToList();
        }
        return [];
    }


    public static PointPort FindAltBottomPointPort(ConnectionPort port)
    {
        var points = FindAltPointPorts(port);
        if (points.Count == 0)
        {
            return null;
        }

        // Starts from the first point and replaces it only on a strictly greater Y, so ties keep
        // the earliest port. For Y values 10, 30, 30, the port at index 1 wins.
        var point = points[0];
        for (int i = 1; i < points.Count; i++)
        {
            if (points[i].Point.Y > point.Point.Y)
            {
                point = points[i];
            }
        }
        return point;
    }

    /// <summary>
    /// Same scan with the comparison reversed: the smallest Y wins, the first one on ties.
    /// </summary>
    public static PointPort FindAltTopPointPort(ConnectionPort port)
    {
        var points = FindAltPointPorts(port);
        if (points.Count == 0)
        {
            return null;
        }

        var point = points[0];
        for (int i = 1; i < points.Count; i++)
        {
            if (points[i].Point.Y < point.Point.Y)
            {
                point = points[i];
            }
        }
        return point;
    }

    /// <summary>
    /// Smallest X wins; ties keep the earlier port.
    /// </summary>
    public static PointPort FindAltLeftPointPort(ConnectionPort port)
    {
        var points = FindAltPointPorts(port);
        if (points.Count == 0)
        {
            return null;
        }

        var point = points[0];
        for (int i = 1; i < points.Count; i++)
        {
            if (points[i].Point.X < point.Point.X)
            {
                point = points[i];
            }
        }
        return point;
    }

    /// <summary>
    /// Largest X wins; ties keep the earlier port.
    /// </summary>
    public static PointPort FindAltRightPointPort(ConnectionPort port)
    {
        var points = FindAltPointPorts(port);
        if (points.Count == 0)
        {
            return null;
        }

        var point = points[0];
        for (int i = 1; i < points.Count; i++)
        {
            if (points[i].Point.X > point.Point.X)
            {
                point = points[i];
            }
        }
        return point;
    }

    /// <summary>
    /// Bottom and any side value not listed both fall through to the bottom finder.
    /// </summary>
    public static PointPort FindAltSomePointPort(ConnectionPortSide side, ConnectionPort port)
    {
        switch (side)
        {
            case ConnectionPortSide.Top:
                return FindAltTopPointPort(port);
            case ConnectionPortSide.Left:
                return FindAltLeftPointPort(port);
            case ConnectionPortSide.Right:
                return FindAltRightPointPort(port);
            case ConnectionPortSide.Bottom:
            default:
                return FindAltBottomPointPort(port);
        }
    }

    /// <summary>
    /// Pure type test; a null port gives false, because an is pattern fails on null.
    /// </summary>
    public static bool IsFigurePort(ConnectionPort port)
    {
        return port is FigurePort;
    }
}
