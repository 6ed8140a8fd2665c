/*
 * Chooses, for each connector request, the pair of connection points that gives the lowest
 * straight-line distance plus obstacle penalties, and writes that pair back into the request. Each
 * end is first expanded into candidate points: a figure port is replaced by its owner's point
 * ports or, failing that, its other non-figure ports, and each port is sampled into parameters. A
 * point port is penalised when a probe a fixed distance out along its direction lands inside any
 * element's bounding box. As a result, connectors favour ports that face open space. The element
 * boxes and the penalty size are computed once and shared by all requests.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing.Connections
{
    public class BestDistancePortConnectionStrategy : IPortConnectionStrategy
    {
        /// <summary>
        /// Distance in drawing units from a point port, along its direction angle, to the probe
        /// point that is tested against the element boxes.
        /// </summary>
        private const double Border = 21;
        /// <summary>
        /// Requested sample count for each port; a point port still yields one candidate.
        /// </summary>
        private const int ConnectionPointCountOnPerimeter = 32;

        public void RequestProcessing(List<PortConnectionStrategyRequest> requests, List<IDrawingElement> elements)
        {
            var list = elements.Select(drawingElement => drawingElement.GetBoundingBox()).ToList();
            var border = Rectangle2D.UnionAll(list);
            // The penalty is the width plus the height of the union of all boxes. That is at least
            // the union's diagonal, so it outweighs the distance between any two points inside it.
            var defaultPenalty = border.Width + border.Height; 
            foreach (var request in requests)
            {
                var startPort = request.StartPort;
                var endPort = request.EndPort;
                var penalties = new Dictionary<ConnectionPoint, double>();

                var startList = GetConnectionPointList(startPort);
                var endList = GetConnectionPointList(endPort);

                CalcPenalties(penalties, list, defaultPenalty, startList);
                CalcPenalties(penalties, list, defaultPenalty, endList);

                var best = new Tuple<ConnectionPoint, ConnectionPoint>(startList.First(), endList.First());
                var bestValue = double.MaxValue;

                foreach (var start in startList)
                {
                    foreach (var end in endList)
                    {
                        // The score is the Euclidean distance plus both penalties, and the strict
                        // less-than keeps the first pair found on ties. Example: a distance of 50,
                        // an unpenalised start and an end penalised by 300 score 350.
                        var value = (start.GetPoint() - end.GetPoint()).Length + penalties[start] + penalties[end];

                        if (value < bestValue)
                        {
                            bestValue = value;
                            best = new Tuple<ConnectionPoint, ConnectionPoint>(start, end);
                        }
                    }
                }

                request.StartPort = best.Item1.Port;
                request.StartParameter = best.Item1.Parameter;
                request.EndPort = best.Item2.Port;
                request.EndParameter = best.Item2.Parameter;
            }
        }

        private void CalcPenalties(Dictionary<ConnectionPoint, double> penalties, List<Rectangle2D> rectangles, double defaultPenalty,
            List<ConnectionPoint> points)
        {
            foreach (var connetionPoint in points)
            {
                var port = connetionPoint.Port as PointPort;
                penalties[connetionPoint] = port != null ? CalcPenalty(port, rectangles, defaultPenalty) : 0;
            }
        }

        private List<ConnectionPoint> GetConnectionPointList(ConnectionPort originalPort)
        {
            var portList = new List<ConnectionPort>();
            if (PortConnectionStrategyUtils.IsFigurePort(originalPort))
            {
                portList.AddRange(PortConnectionStrategyUtils.FindAltPointPorts(originalPort).Cast<ConnectionPort>());
                if (portList.Count == 0)
                {
                    portList.AddRange(PortConnectionStrategyUtils.FindAltPorts(originalPort));
                }
            }
            if (portList.Count == 0)
            {
                portList.Add(originalPort);
            }
            var result = new List<ConnectionPoint>();
            foreach (var port in portList)
            {
                foreach (var param in port.GetFullParameterList(ConnectionPointCountOnPerimeter))
                {
                    result.Add(new ConnectionPoint(port, param));
                }
            }
            return result;
        }

        private static double CalcPenalty(PointPort port, List<Rectangle2D> rectangles, double defaultPenalty)
        {
            if (!rectangles.Any(rectangle => rectangle.Contains(PortBorderPoint(port))))
            {
                return 0;
            }
            return defaultPenalty;
        }

        private static Vector2D PortBorderPoint(PointPort port)
        {
            return port.Point + Vector2D.FromPolar(Border, GeometryUtilities.ConvertToRadians(port.DirectionAngle));
        }
    }
}
