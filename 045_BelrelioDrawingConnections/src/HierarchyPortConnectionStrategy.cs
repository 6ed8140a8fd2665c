/*
 * Chooses shared sides for connections that fan out of one figure port, before the distance-based
 * strategy runs. Requests are grouped by their start figure port and by their end figure port. For
 * each group of two or more whose far-end shapes lie clear of the port's shape, every pair of
 * sides (this shape, all far ends) is scored by ray crossings and total distance. The cheapest
 * pair replaces the figure ports with the matching side point ports, and
 * BestDistancePortConnectionStrategy then processes all requests, adjusted or not.
 */
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing.Connections
{
    /// <summary>
    /// Обработчик для интеллектуального выбора стратегии присоединения соединения
    /// к порту: сначала подбирает стороны портов с учетом иерархии, затем
    /// использует стратегию BestDistancePortConnectionStrategy
    /// </summary>
    public class HierarchyPortConnectionStrategy : IPortConnectionStrategy
    {
        /// <summary>
        /// Обрабатывает пришедшие запросы
        /// </summary>
        /// <param name="requests">Запросы выбор соединений</param>
        /// <param name="elements">Элементы канвы</param>
        public void RequestProcessing(List<PortConnectionStrategyRequest> requests, List<IDrawingElement> elements)
        {
            // Requests are grouped per figure port, separately for the start and end ends, so one
            // request can sit in both maps.
            var startPorts =new Dictionary<ConnectionPort, List<PortConnectionStrategyRequest>>();
            var endPorts = new Dictionary<ConnectionPort, List<PortConnectionStrategyRequest>>();

            foreach (PortConnectionStrategyRequest item in requests)
            {
                // Requests with an unowned port take no part in grouping but still reach the final
                // strategy.
                if(item.StartPort.Owner == null || item.EndPort.Owner == null)
                    continue;
                if (PortConnectionStrategyUtils.IsFigurePort(item.StartPort))
                {
                    if (!startPorts.ContainsKey(item.StartPort))
                        startPorts[item.StartPort] = new List<PortConnectionStrategyRequest>();
                    startPorts[item.StartPort].Add(item);
                }
                if (PortConnectionStrategyUtils.IsFigurePort(item.EndPort))
                {
                    if (!endPorts.ContainsKey(item.EndPort))
                        endPorts[item.EndPort] = new List<PortConnectionStrategyRequest>();
                    endPorts[item.EndPort].Add(item);
                }
            }

            // Start groups are corrected before end groups.
            PortCorrectionHierarchy(startPorts, true);
            PortCorrectionHierarchy(endPorts, false);

            new BestDistancePortConnectionStrategy().RequestProcessing(requests, elements);
        }
        /// <summary>
        /// isStart tells whether the keys are start ports; the side indices i and j then mean this
        /// port's side and the far ends' side.
        /// </summary>
        private static void PortCorrectionHierarchy(Dictionary<ConnectionPort, List<PortConnectionStrategyRequest>> ports, bool isStart)
        {
            foreach (var pair in ports)
            {
                ConnectionPort port = pair.Key;
                List<PortConnectionStrategyRequest> list = pair.Value;
                int count = list.Count;

                // A single connection has no fan-out to align.
                if (count == 1)
                    continue;

                Rectangle2D rect = port.Owner.GetBoundingBox();

                List<Rectangle2D> rectAll;
                if (isStart)
                    rectAll = list.Select(item => item.EndPort.Owner.GetBoundingBox()).ToList();
                else
                    rectAll = list.Select(item => item.StartPort.Owner.GetBoundingBox()).ToList();

                Rectangle2D unionRect = Rectangle2D.UnionAll(rectAll);
                Rectangle2D intersectRect = unionRect & rect;
                // If the port's shape overlaps the box around all far-end shapes, no side
                // arrangement is tried.
                if (intersectRect.Width * intersectRect.Height > 1e-09)
                    continue;

                // Side weights are indexed 0–3 by ConnectionPortSide; a side already used by
                // another connector costs three times as much.
                double[] good = new double[4];
                for (int i = 0; i < 4; ++i)
                    good[i] = 1;

                ConnectionPort altLeftPort = PortConnectionStrategyUtils.FindAltLeftPointPort(port);
                ConnectionPort altRightPort = PortConnectionStrategyUtils.FindAltRightPointPort(port);
                ConnectionPort altTopPort = PortConnectionStrategyUtils.FindAltTopPointPort(port);
                ConnectionPort altBottomPort = PortConnectionStrategyUtils.FindAltBottomPointPort(port);

                // Without a point port on each of the four sides, the group is left unchanged.
                if (altLeftPort == null || altRightPort == null || altTopPort == null || altBottomPort == null)
                    continue;

                foreach (var connector in port.Owner.Connectors)
                {
                    if (connector.MasterPort == altLeftPort)
                        good[(int)ConnectionPortSide.Left] = 3;
                    if (connector.MasterPort == altRightPort)
                        good[(int)ConnectionPortSide.Right] = 3;
                    if (connector.MasterPort == altTopPort)
                        good[(int)ConnectionPortSide.Top] = 3;
                    if (connector.MasterPort == altBottomPort)
                        good[(int)ConnectionPortSide.Bottom] = 3;
                }

                bool find = false;

                int bestI = -1;
                int bestJ = -1;

                double bestScore = double.MaxValue;

                // Tries all 16 side pairs: i for this shape, and j shared by every far-end shape.
                for (int j = 0; j < 4; ++j)
                {
                    List<ConnectionLayoutEngine.ConnectionPortRay> restRays = rectAll.Select((Rectangle2D rect2) => new ConnectionLayoutEngine.ConnectionPortRay(rect2, j)).ToList();

                    for (int i = 0; i < 4; ++i)
                    {

                        var ray = new ConnectionLayoutEngine.ConnectionPortRay(rect, i);
                        // When both sides are the same, for example both Left, the pair is skipped
                        // if this port's ray point lies strictly within the far ends' vertical
                        // span (the horizontal span for Top/Bottom). The switch break falls
                        // through to scoring, while continue moves on to the next i.
                        if (i == j)
                        {
                            switch ((ConnectionPortSide)i)
                            {
                                case ConnectionPortSide.Left:
                                case ConnectionPortSide.Right:
                                    if (!(unionRect.Top < ray.Point.Y && unionRect.Bottom > ray.Point.Y))
                                        break;
                                    continue;
                                case ConnectionPortSide.Top:
                                case ConnectionPortSide.Bottom:
                                    if (!(unionRect.Left < ray.Point.X && unionRect.Right > ray.Point.X))
                                        break;
                                    continue;
                            }
                        }

                        bool cross = true;
                        double length = 0.0;
                        foreach (var ray2 in restRays)
                        {
                            // Every far-end ray must cross this ray; length sums the distances
                            // between ray points, and the loop stops at the first miss.
                            cross &= ConnectionLayoutEngine.ConnectionPortRay.Cross(ray, ray2);
                            length += (ray.Point - ray2.Point).Length;
                            if (cross == false)
                                break;
                        }

                        // The pair is also rejected when a far-end ray crosses another far-end
                        // shape's rectangle.
                        for (int k = 0; k < rectAll.Count && cross != false; ++k)
                            for (int l = k + 1; l < rectAll.Count && cross != false; ++l)
                                cross &= !ConnectionLayoutEngine.ConnectionPortRay.Cross(restRays[k], rectAll[l]) && !ConnectionLayoutEngine.ConnectionPortRay.Cross(restRays[l], rectAll[k]);

                        if (cross)
                        {
                            find = true;

                            // For example, Left scoring 100 with a connector already on it becomes
                            // 300, so a free Top scoring 120 wins.
                            length *= good[i];

                            if (length < bestScore)
                            {
                                bestScore = length;
                                bestI = i;
                                bestJ = j;
                            }
                        }
                    }
                }

                if (find)
                {
                    // For end groups, i was the end side, so the pair is swapped into start and
                    // end order.
                    if (!isStart)
                    {
                        int swap = bestI;
                        bestI = bestJ;
                        bestJ = swap;
                    }
                    PortCorrectionMakePorts(list, (ConnectionPortSide)bestI, (ConnectionPortSide)bestJ);
                }
            }
        }
        /// <summary>
        /// Replaces every figure port in the group with the point port on the chosen side of the
        /// same shape, keeping the figure port if none is found.
        /// </summary>
        private static void PortCorrectionMakePorts(IEnumerable<PortConnectionStrategyRequest> requests, ConnectionPortSide startSide, ConnectionPortSide endSide)
        {
            foreach (PortConnectionStrategyRequest item in requests)
            {
                if (PortConnectionStrategyUtils.IsFigurePort(item.StartPort))
                    item.StartPort = PortConnectionStrategyUtils.FindAltSomePointPort(startSide, item.StartPort) ?? item.StartPort;
                if (PortConnectionStrategyUtils.IsFigurePort(item.EndPort))
                    item.EndPort = PortConnectionStrategyUtils.FindAltSomePointPort(endSide, item.EndPort) ?? item.EndPort;
            }
        }
    }
}
