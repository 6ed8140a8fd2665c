/*
 * Chooses, for each connection request, the start and end point whose straight distance plus
 * penalty is smallest, and writes that choice back into the request. Candidate points come from
 * the request's port or, for a figure port, from its alternative point ports (falling back to its
 * alternative ports). Each candidate port is sampled at up to 32 perimeter parameters. A
 * point-port candidate is penalized when a probe just outside it, along its direction, lands
 * inside any element's bounding box. Penalties are computed for both candidate lists before the
 * pair search reads them by key.
 */
using Belrelio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing.Connections
{
    public class BestDistancePortConnectionStrategy : IPortConnectionStrategy
    {
        #region Calc

        /// <summary>
        /// Serves two purposes: it is the probe distance out from a point port, and it is the
        /// alignment tolerance under which a pair's penalty is dropped.
        /// </summary>
        private const double Border = 21;

        /// <summary>
        /// Passed to GetFullParameterList as the sampling density; how many parameters a port
        /// actually returns depends on that port.
        /// </summary>
        private const int ConnectionPointCountOnPerimeter = 32;

        public void RequestProcessing(List<PortConnectionStrategyRequest> requests, List<IDrawingElement> elements, int border)
        {
            // Boxes are computed once per call and shared by every request and every penalty
            // check.
            var rectangles = elements.Select(drawingElement => drawingElement.GetBoundingBox()).ToList();
            var bad = Rectangle2D.UnionAll(rectangles);
            // Width plus height is at least the diagonal of the union, so a blocked point costs
            // about as much as crossing the whole drawing. For example, a 300 by 200 union gives
            // 500.
            var defaultPenalty = (bad.Width + bad.Height);

            foreach (var request in requests)
            {
                var startPort = request.StartPort;
                var endPort = request.EndPort;

                // Built fresh for each request. It holds both the start and the end candidates, so
                // every key looked up in the pair loop is present.
                var penalties = new Dictionary<ConnectionPoint, double>();

                var startPoints = GetConnectionPointList(startPort);
                var endPoints = GetConnectionPointList(endPort);

                CalcPenalties(penalties, rectangles, defaultPenalty, startPoints);
                CalcPenalties(penalties, rectangles, defaultPenalty, endPoints);

                //minSumLenght
                //(start, end)
                var best = new Tuple<ConnectionPoint, ConnectionPoint>(startPoints.First(), endPoints.First());
                // Starting at MaxValue makes the first pair examined replace the seed pair, which
                // needs both lists to be non-empty for First() above.
                var bestLength = double.MaxValue;

                foreach (var startPoint in startPoints)
                {
                    foreach (var endPoint in endPoints)
                    {
                        var penalty = penalties[startPoint] + penalties[endPoint];

                        var delta = (startPoint.GetPoint() - endPoint.GetPoint());
                        // A pair aligned within 21 units horizontally or vertically ignores both
                        // penalties. For example, start (100,50) and end (110,300) have |dx| = 10,
                        // so the score is only the distance, about 250.2.
                        if (Math.Abs(delta.X) < Border || Math.Abs(delta.Y) < Border)
                        {
                            penalty = 0;
                        }

                        var length = (startPoint.GetPoint() - endPoint.GetPoint()).Length + penalty;

                        // A strict comparison keeps the earliest pair among equal scores, in
                        // start-then-end iteration order.
                        if (length < bestLength)
                        {
                            bestLength = length;
                            best = new Tuple<ConnectionPoint, ConnectionPoint>(startPoint, endPoint);
                        }
                    }
                }

                // May swap in an alternative port for the one the request came with, together with
                // the parameter sampled on it.
                request.StartPort = best.Item1.Port;
                request.StartParameter = best.Item1.Parameter;

                request.EndPort = best.Item2.Port;
                request.EndParameter = best.Item2.Parameter;
            }
        }

        /// <summary>
        /// Only PointPort candidates can receive a penalty; every other kind of port scores 0.
        /// </summary>
        private void CalcPenalties(Dictionary<ConnectionPoint, double> penalties, List<Rectangle2D> rectangles, double defaultPenalty, List<ConnectionPoint> points)
        {
            foreach (var point in points)
            {
                if (point.Port is PointPort pointPort)
                {
                    penalties[point] = CalcPenalty(pointPort, rectangles, defaultPenalty);
                }
                else
                {
                    penalties[point] = 0;
                }
            }
        }

        /// <summary>
        /// Port priority is: alternative point ports of a figure port, else its alternative ports,
        /// else the original port alone. Every port found this way contributes its sampled
        /// parameters.
        /// </summary>
        private List<ConnectionPoint> GetConnectionPointList(ConnectionPort originalPort)
        {
            var ports = new List<ConnectionPort>();
            if (PortConnectionStrategyUtils.IsFigurePort(originalPort))
            {
                ports.AddRange(PortConnectionStrategyUtils.FindAltPointPorts(originalPort).Cast<ConnectionPort>());
                if (ports.Count == 0)
                {
                    ports.AddRange(PortConnectionStrategyUtils.FindAltPorts(originalPort));
                }
            }

            if (ports.Count == 0)
            {
                ports.Add(originalPort);
            }

            var startPoints = new List<ConnectionPoint>();
            foreach (var port in ports)
            {
                var parameters = port.GetFullParameterList(ConnectionPointCountOnPerimeter);

                foreach (var parameter in parameters)
                {
                    startPoints.Add(new ConnectionPoint(port, parameter));
                }
            }

            return startPoints;
        }

        /// <summary>
        /// Returns the full penalty on the first containing box, so being inside several boxes
        /// costs no more than being inside one. The list holds every element's box, which can
        /// include the port's own owner.
        /// </summary>
        private static double CalcPenalty(PointPort port, List<Rectangle2D> rectangles, double defaultPenalty)
        {
            foreach (var rect in rectangles)
            {
                if (rect.Contains(PortBorderPoint(port)))
                {
                    return defaultPenalty;
                }
            }
            return 0;
        }

        /// <summary>
        /// Offsets the port point by 21 units at DirectionAngle, which is converted to radians
        /// first. For example, an angle of 0 gives (x + 21, y).
        /// </summary>
        private static Vector2D PortBorderPoint(PointPort port) => port.Point + Vector2D.FromPolar(Border, Belrelio.GeometryUtilities.ConvertToRadians(port.DirectionAngle));

        #endregion
    }
}
