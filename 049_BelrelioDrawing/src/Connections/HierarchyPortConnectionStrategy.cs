/*
 * Groups requests whose ends are figure ports by that exact port, then, for each port shared by
 * several requests, tries to move all of those connections onto one common side of the figure. The
 * start-port groups are corrected first, then the end-port groups. Both passes replace ports
 * inside the same request objects. Afterwards every request, including ungrouped ones, goes
 * through BestDistancePortConnectionStrategy, which picks final points from whatever ports remain.
 * Sides are scored by summed distance between side points, weighted against sides the figure
 * already uses, and a side is chosen only if its rays clear the border tests.
 */
using Belrelio;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing.Connections
{
    public class HierarchyPortConnectionStrategy : IPortConnectionStrategy
    {
        public void RequestProcessing(List<PortConnectionStrategyRequest> requests, List<IDrawingElement> elements, int border)
        {
            // Keys are port instances, not elements, so requests group together only when they
            // share the same port object.
            var startPointsByElement = new Dictionary<ConnectionPort, List<PortConnectionStrategyRequest>>();
            var endPointsByElement = new Dictionary<ConnectionPort, List<PortConnectionStrategyRequest>>();

            foreach (var request in requests)
            {
                // Requests with an owner-less end skip side correction but are still handled by
                // the best-distance pass below.
                if (request.StartPort.Owner!=null &&
                    request.EndPort.Owner!=null )
                {
                    if (PortConnectionStrategyUtils.IsFigurePort(request.StartPort))
                    {
                        if (!startPointsByElement.ContainsKey(request.StartPort))
                        {
                            startPointsByElement[request.StartPort] = new List<PortConnectionStrategyRequest>();
                        }
                        startPointsByElement[request.StartPort].Add(request);
                    }

                    if (PortConnectionStrategyUtils.IsFigurePort(request.EndPort))
                    {
                        if (!endPointsByElement.ContainsKey(request.EndPort))
                        {
                            endPointsByElement[request.EndPort] = new List<PortConnectionStrategyRequest>();
                        }
                        endPointsByElement[request.EndPort].Add(request);
                    }
                }
            }

            // Start groups must be handled before end groups; the end pass reads ports that the
            // start pass may already have replaced.
            PortCorrectionHierarchy(startPointsByElement, true, border);
            PortCorrectionHierarchy(endPointsByElement, false, border);

            new BestDistancePortConnectionStrategy().RequestProcessing(requests, elements, border);
        }

        /// <summary>
        /// For each group, side 0 to 3 on the figure (index) is paired with side 0 to 3 on the
        /// other ends' boxes (start), giving 16 combinations. The cheapest valid combination is
        /// applied to every request in the group. Nothing changes when the group has one request,
        /// when the boxes overlap, when an alternative side port is missing, or when no combination
        /// passes.
        /// </summary>
        private static void PortCorrectionHierarchy(Dictionary<ConnectionPort, List<PortConnectionStrategyRequest>> ports, bool isStart, double border)
        {
            foreach (var kvp in ports)
            {
                ConnectionPort key = kvp.Key;
                List<PortConnectionStrategyRequest> list = kvp.Value;

                // Lists are created only when a request is added, so this means two or more
                // requests share the port.
                if (list.Count != 1)
                {
                    // Owner is non-null here because the grouping loop admitted only requests with
                    // both owners set.
                    Rectangle2D rectBound = key.Owner.GetBoundingBox();
                    List<Rectangle2D> rectangles;
                    if (isStart)
                    {
                        // For a start group the other ends are the end owners; for an end group
                        // they are the start owners.
                        rectangles = list.Select(item => item.EndPort.Owner.GetBoundingBox()).ToList();
                    }
                    else
                    {
                        rectangles = list.Select(item => item.StartPort.Owner.GetBoundingBox()).ToList();
                    }

                    Rectangle2D rect = Rectangle2D.UnionAll(rectangles);
                    // Correction is skipped when the combined target box and the figure's box,
                    // combined by the & operator, share an area above 1e-9. Boxes that only touch
                    // along an edge give zero area and still proceed.
                    if (!((rect & rectBound).Width * ((rect & rectBound).Height) > 0.000000001))
                    {
                        // Side weights, indexed 0 left, 1 top, 2 right, 3 bottom, as assigned
                        // below.
                        var freq = new double[4] { 1, 1, 1, 1 };

                        PointPort altLeftPointPort = PortConnectionStrategyUtils.FindAltLeftPointPort(key);
                        PointPort altRightPointPort = PortConnectionStrategyUtils.FindAltRightPointPort(key);
                        PointPort altTopPointPort = PortConnectionStrategyUtils.FindAltTopPointPort(key);
                        PointPort altBottomPointPort = PortConnectionStrategyUtils.FindAltBottomPointPort(key);

                        // All four alternative side ports must exist; otherwise this group keeps
                        // its ports.
                        if (altLeftPointPort != null && altRightPointPort != null && altTopPointPort != null && altBottomPointPort != null)
                        {
                            // A side whose alternative port is already the MasterPort of one of
                            // the owner's connectors gets weight 3. The weight does not grow with
                            // the number of such connectors.
                            foreach (Connector connector in key.Owner.Connectors)
                            {
                                if (connector.MasterPort == altLeftPointPort)
                                {
                                    freq[0] = 3;
                                }
                                if (connector.MasterPort == altRightPointPort)
                                {
                                    freq[2] = 3;
                                }
                                if (connector.MasterPort == altTopPointPort)
                                {
                                    freq[1] = 3;
                                }
                                if (connector.MasterPort == altBottomPointPort)
                                {
                                    freq[3] = 3;
                                }
                            }

                            bool good = false;
                            int index1 = -1;
                            int start1 = -1;
                            double pminlen = double.MaxValue;
                            for (int start = 0; start < 4; start++)
                            {
                                // One ray per target box is built on side start, in the same order
                                // as rectangles, so targets[i] matches rectangles[i].
                                List<ConnectionLayoutEngine.ConnectionPortRay> targets = rectangles.Select(rect => new ConnectionLayoutEngine.ConnectionPortRay(rect, start)).ToList();
                                for (int index = 0; index < 4; index++)
                                {
                                    var shapeRay = new ConnectionLayoutEngine.ConnectionPortRay(rectBound, index);
                                    // When both ends use the same side, the combination is
                                    // rejected if the combined target box spans the figure's side
                                    // point across that side. For example, side point Y = 100 with
                                    // a target Top of 50 and Bottom of 150 is rejected for Left or
                                    // Right.
                                    if (index == start)
                                    {
                                        bool sideAllowed = true;
                                        switch ((ConnectionPortSide)index)
                                        {
                                            case ConnectionPortSide.Left:
                                            case ConnectionPortSide.Right:
                                                sideAllowed = !(rect.Top < shapeRay.Point.Y && rect.Bottom > shapeRay.Point.Y);
                                                break;
                                            case ConnectionPortSide.Top:
                                            case ConnectionPortSide.Bottom:
                                                sideAllowed = !(rect.Left < shapeRay.Point.X && rect.Right > shapeRay.Point.X);
                                                break;
                                            default:
                                                break;
                                        }
                                        if (!sideAllowed)
                                        {
                                            continue;
                                        }
                                    }
                                    // Every target ray must cross the figure ray within border;
                                    // minlen sums the distances from the figure's side point to
                                    // each target's side point.
                                    bool ok = true;
                                    double minlen = 0.0;
                                    foreach (ConnectionLayoutEngine.ConnectionPortRay target in targets)
                                    {
                                        ok &= ConnectionLayoutEngine.ConnectionPortRay.Cross(shapeRay, target, border);
                                        minlen += (shapeRay.Point - target.Point).Length;
                                        if (!ok)
                                        {
                                            break;
                                        }
                                    }
                                    // The combination is also rejected if any target's ray crosses
                                    // another target's box, checked both ways for each pair.
                                    for (int i = 0; i < rectangles.Count && ok; i++)
                                    {
                                        for (int j = i + 1; j < rectangles.Count && ok; j++)
                                        {
                                            ok &= !ConnectionLayoutEngine.ConnectionPortRay.Cross(targets[i], rectangles[j]) && !ConnectionLayoutEngine.ConnectionPortRay.Cross(targets[j], rectangles[i]);
                                        }
                                    }
                                    if (ok)
                                    {
                                        good = true;
                                        // For example, a summed distance of 400 on a weight-3 side
                                        // scores 1200 and loses to a free side that sums to 500.
                                        minlen *= freq[index];
                                        // A strict comparison keeps the first combination found
                                        // among equal scores, in start-then-index order.
                                        if (minlen < pminlen)
                                        {
                                            pminlen = minlen;
                                            index1 = index;
                                            start1 = start;
                                        }
                                    }
                                }
                            }
                            if (good)
                            {
                                // In an end group the figure sits at the connection's end, so the
                                // figure side becomes the end side and the target side the start
                                // side.
                                if (!isStart)
                                {
                                    int tmp = index1;
                                    index1 = start1;
                                    start1 = tmp;
                                }
                                PortCorrectionMakePorts(list, (ConnectionPortSide)index1, (ConnectionPortSide)start1);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces each figure port with its alternative point port on the given side, keeping the
        /// current port when none is found. Both ends of every request in the group are handled,
        /// not just the shared port.
        /// </summary>
        private static void PortCorrectionMakePorts(IEnumerable<PortConnectionStrategyRequest> requests, ConnectionPortSide startSide, ConnectionPortSide endSide)
        {
            foreach (var request in requests)
            {
                if (PortConnectionStrategyUtils.IsFigurePort(request.StartPort))
                {
                    request.StartPort = PortConnectionStrategyUtils.FindAltSomePointPort(startSide, request.StartPort) ?? request.StartPort;
                }
                if (PortConnectionStrategyUtils.IsFigurePort(request.EndPort))
                {
                    request.EndPort = PortConnectionStrategyUtils.FindAltSomePointPort(endSide, request.EndPort) ??  request.EndPort;
                }
            }
        }
    }
}
