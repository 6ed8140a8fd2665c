/*
 * Finds substitute ports on the same owner as a given port, for connection strategies that move a
 * connector to a better port. The owner's point ports can be narrowed to the one furthest in a
 * given direction by comparing the X or Y of their points.
 */
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing.Connections
{
    public static class PortConnectionStrategyUtils
    {
        public static List<ConnectionPort> FindAltPorts(ConnectionPort port)
        {
            if (port == null || port.Owner == null)
            {
                return new List<ConnectionPort>();
            }
            // Only the owner's non-figure ports qualify; a null port or null owner gives an empty
            // list, not null.
            return port.Owner.GetKnownPorts().Where(knownPort => !IsFigurePort(knownPort)).ToList();
        }

        public static List<PointPort> FindAltPointPorts(ConnectionPort port)
        {
            // A point port is its own only alternative; any other port falls back to all point
            // ports of its owner.
            if (port is PointPort)
            {
                return new List<PointPort> { port as PointPort };
            }
            if (port == null || port.Owner == null)
            {
                return new List<PointPort>();
            }
            return port.Owner.GetKnownPorts().OfType<PointPort>().ToList();
        }

        public static PointPort FindAltBottomPointPort(ConnectionPort port)
        {
            var altPorts = FindAltPointPorts(port);
            if (altPorts.Count == 0)
            {
                // Returns null when there is no point port, and callers must handle that.
                return null;
            }
            var result = altPorts[0];
            for (int i = 1; i < altPorts.Count; i++)
            {
                // The largest Y counts as bottom, and the strict comparison keeps the earliest
                // port on ties. The top, left and right variants work the same way with the
                // smallest Y, smallest X and largest X.
                if (altPorts[i].Point.Y > result.Point.Y)
                {
                    result = altPorts[i];
                }
            }
            return result;
        }

        public static PointPort FindAltTopPointPort(ConnectionPort port)
        {
            var altPorts = FindAltPointPorts(port);
            if (altPorts.Count == 0)
            {
                return null;
            }
            var result = altPorts[0];
            for (int i = 1; i < altPorts.Count; i++)
            {
                if (altPorts[i].Point.Y < result.Point.Y)
                {
                    result = altPorts[i];
                }
            }
            return result;
        }

        public static PointPort FindAltLeftPointPort(ConnectionPort port)
        {
            var altPorts = FindAltPointPorts(port);
            if (altPorts.Count == 0)
            {
                return null;
            }
            var result = altPorts[0];
            for (int i = 1; i < altPorts.Count; i++)
            {
                if (altPorts[i].Point.X < result.Point.X)
                {
                    result = altPorts[i];
                }
            }
            return result;
        }

        public static PointPort FindAltRightPointPort(ConnectionPort port)
        {
            var altPorts = FindAltPointPorts(port);
            if (altPorts.Count == 0)
            {
                return null;
            }
            var result = altPorts[0];
            for (int i = 1; i < altPorts.Count; i++)
            {
                if (altPorts[i].Point.X > result.Point.X)
                {
                    result = altPorts[i];
                }
            }
            return result;
        }

        public static PointPort FindAltSomePointPort(ConnectionPortSide side, ConnectionPort port)
        {
            switch (side)
            {
                case ConnectionPortSide.Top: return FindAltTopPointPort(port);
                case ConnectionPortSide.Left: return FindAltLeftPointPort(port);
                case ConnectionPortSide.Right: return FindAltRightPointPort(port);
                // Bottom and any other side value use the bottom search.
                default: return FindAltBottomPointPort(port);
            }
        }

        public static bool IsFigurePort(ConnectionPort port)
        {
            // This is a type test, so subclasses such as RectangleFigurePort also count.
            return port is FigurePort;
        }
    }
}
