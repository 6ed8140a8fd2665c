/*
 * Computes point lists for orthogonal ("stepped") or straight connection routes and writes them
 * back to every connection leaf under a drawing root. LayoutConnections visits each
 * ISupportConnectionLayout, and GetCompatiblePorts turns each end into one or more PointPortInfo
 * candidates: a side, an axis, an outward sign and a point on the owner's bounding box. Stepped
 * routes first try a path through the connection's own custom route points. If that fails,
 * BuildBestRoute runs BuildSteppedRoute on every start/end candidate pair and keeps the shortest
 * result. Straight routes pick the closest candidate pair and thread the custom route points
 * between its ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;




namespace Belrelio.Drawing.Connections {
    /// <summary>
    /// Margin is how far a route steps out from a node edge before it turns. MinSpace is the gap
    /// below which two nodes, or a node and a port, count as too close.
    /// </summary>
    public class DumbConnectionLayoutEngine {
        public double Margin { get; set; } = 25;
        public double MinSpace { get; set; } = 10;

        /// <summary>
        /// A port, or a free point, reduced to what routing needs: the side it faces, the axis it
        /// leaves along (Axis), the outward direction on that axis (Sign, -1 or 1), and the
        /// attachment point projected onto the matching edge of its bounds.
        /// </summary>
        class PointPortInfo {
            public PointPortInfo(ConnectionPort port, ConnectionParameter parameter) {
                Port = port;
                Parameter = parameter;
                // The side is derived from the port's direction at this parameter, so one port can
                // face different sides for different parameters.
                Side = ConnectionLayoutEngine.ConnectionPortRay.GetSide(port.GetDirection(parameter));
                BasePoint = port.GetPoint(parameter);
                Bounds = Port.Owner.GetBoundingBox();
                SetSide();
            }
            /// <summary>
            /// Keeps the base point's coordinate along the edge and replaces the other with the
            /// bounding box edge. Example: a Right side on bounds 0..100 with base (60, 40) gives
            /// Point (100, 40), Axis Horizontal, Sign 1. A side outside the four cases leaves Axis,
            /// Sign and Point at their defaults.
            /// </summary>
            void SetSide() {
                switch(Side) {
                    case ConnectionPortSide.Top:
                        Axis = Direction.Vertical;
                        Sign = -1;
                        Point = new Vector2D(BasePoint.X, Bounds.Top);
                        break;
                    case ConnectionPortSide.Bottom:
                        Axis = Direction.Vertical;
                        Sign = 1;
                        Point = new Vector2D(BasePoint.X, Bounds.Bottom);
                        break;
                    case ConnectionPortSide.Left:
                        Axis = Direction.Horizontal;
                        Sign = -1;
                        Point = new Vector2D(Bounds.Left, BasePoint.Y);
                        break;
                    case ConnectionPortSide.Right:
                        Axis = Direction.Horizontal;
                        Sign = 1;
                        Point = new Vector2D(Bounds.Right, BasePoint.Y);
                        break;
                }
            }

            /// <summary>
            /// Builds the info for a point not attached to a node. Port stays null, which
            /// FixNotConnectedPoints uses to recognise it. The bounds are a zero-size rectangle at
            /// the point, so Point equals BasePoint for any side.
            /// </summary>
            public PointPortInfo(Vector2D freePoint, ConnectionPortSide side = ConnectionPortSide.Right) {
                BasePoint = freePoint;
                Bounds = new Rectangle2D(BasePoint, Vector2D.Empty);
                Side = side;
                SetSide();
            }

            public IConnectable Node => Port.Owner;
            public ConnectionPort Port { get; }
            public ConnectionParameter Parameter { get; }
            public Vector2D BasePoint { get; }
            public Rectangle2D Bounds { get; }
            public Vector2D Point { get; private set; }
            public ConnectionPortSide Side { get; }

            public Direction Axis { get; private set; }
            public int Sign { get; private set; }
        }

        /// <summary>
        /// For a slave port attached through a connector, the candidates come from the master end.
        /// If the master port is a FigurePort, every PointPort the master knows becomes a candidate
        /// with a null parameter, so the router may pick any of them. Otherwise only the master
        /// port at the connector's parameter is used. Any other port becomes a single free point
        /// facing Right, and its side is reassigned later in FixNotConnectedPoints.
        /// </summary>
        static PointPortInfo[] GetCompatiblePorts(ConnectionPort connectionPort) {
            // slave port connected to master
            if(connectionPort.PortType == ConnectionPortType.Slave) {
                var c = ConnectionHelper.GetConnector(connectionPort);
                if(c != null) {
                    var m = c.Master;
                    var mp = c.MasterPort;
                    if(mp is FigurePort) {
                        return m.GetKnownPorts().OfType<PointPort>().OfType<PointPort>().Select(p => new PointPortInfo(p, null)).ToArray();
                    }
                    return new[] { new PointPortInfo(mp, c.MasterPortParameter) };
                }
            }
            // otherwise the port point is used as a free point
            return new[] { new PointPortInfo(connectionPort.GetPoint(null), ConnectionPortSide.Right) };
        }

        /// <summary>
        /// Lays out each connection leaf independently, so a route never depends on another
        /// connection's points.
        /// </summary>
        public void LayoutConnections(IRootDrawingElement root) {
            foreach(var connection in root.Elements.GetLeafsInTree().OfType<ISupportConnectionLayout>()) {
                LayoutConnection(connection);
            }
        }

        /// <summary>
        /// Candidates are computed before the route type is checked, even for the custom path,
        /// which reads the ports directly. Route types other than the three handled leave the
        /// connection unchanged.
        /// </summary>
        void LayoutConnection(ISupportConnectionLayout connection) {
            var startPortCandidates = GetCompatiblePorts(connection.StartPort);
            var endPortCandidates = GetCompatiblePorts(connection.EndPort);
            var route = connection.RouteType;
            switch(route) {
                case ConnectionRouteType.Stepped:
                case ConnectionRouteType.RoundedStepped: {
                    // A custom path takes precedence. A null result means the custom points cannot
                    // form an orthogonal path, and the automatic stepped route is used.
                    var path = BuildCustomPath(connection);
                    if(path != null) {
                        connection.SetPoints(path, Array.Empty<Vector2D>());
                        break;
                    }
                    connection.SetPoints(BuildBestRoute(startPortCandidates, endPortCandidates, BuildSteppedRoute), Array.Empty<Vector2D>());
                    break;
                }
                case ConnectionRouteType.Straight: {
                    // A null result (no candidate pair) leaves the connection's existing points
                    // untouched.
                    var points = BuildStraightRoute(connection, startPortCandidates, endPortCandidates);
                    if(points != null) {
                        connection.SetPoints(points, Array.Empty<Vector2D>());
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Sums the segment lengths, for example (0,0)→(3,4)→(3,10) gives 5 + 6 = 11. It returns 0
        /// for zero or one point.
        /// </summary>
        double GetRouteLenght(Vector2D[] points) {
            var lenght = 0.0;
            for(var i = 0; i < points.Length - 1; i++) {
                lenght += (points[i + 1] - points[i]).Length;
            }
            return lenght;
        }


        /// <summary>
        /// Picks the start/end pair whose edge points are closest. A strict less-than keeps the
        /// first pair on ties. It then returns the start base point, the custom route points in
        /// order, and the end edge point.
        /// </summary>
        Vector2D[] BuildStraightRoute(ISupportConnectionLayout connection, PointPortInfo[] startPortCandidates, PointPortInfo[] endPortCandidates) {
            var lenght = double.MaxValue;
            PointPortInfo startPort = null;
            PointPortInfo endPort = null;

            foreach(var startCandidate in startPortCandidates) {
                foreach(var endCendidate in endPortCandidates) {
                    var l = (startCandidate.Point - endCendidate.Point).Length;
                    if(l < lenght) {
                        lenght = l;
                        startPort = startCandidate;
                        endPort = endCendidate;
                    }
                }
            }

            // Path
            // 0. Staring point
            // 1. Custom route points
            // 2. End point

            if(startPort == null || endPort == null) {
                return null;
            }
            // The array is sized from CustomRoutePointsCount, and the enumeration fills slots 1
            // onward, so the count and the enumerated points must agree.
            var path = new Vector2D[connection.CustomRoutePointsCount + 2];
            path[0] = startPort.BasePoint;
            path[path.Length - 1] = endPort.Point;
            if(path.Length > 2) {
                var i = 1;
                foreach(var p in connection.GetCustomRoute()) {
                    path[i++] = p.Point;
                }
            }

            return path;
        }
        /// <summary>
        /// Maps each side to the opposite one. Any value outside the four sides throws.
        /// </summary>
        ConnectionPortSide ChangeSide(ConnectionPortSide side) {
            switch(side) {
                case ConnectionPortSide.Bottom: return ConnectionPortSide.Top;
                case ConnectionPortSide.Top: return ConnectionPortSide.Bottom;
                case ConnectionPortSide.Left: return ConnectionPortSide.Right;
                case ConnectionPortSide.Right: return ConnectionPortSide.Left;
                default:
                throw new Exception();
            }
        }

        /// <summary>
        /// A pair is rejected when either port's edge point lies inside the other node's bounds
        /// inflated by MinSpace. A stepped route between such ports would have no room to step out.
        /// </summary>
        bool IsValidPair(PointPortInfo start, PointPortInfo end) {
            // start port is included in end port expand area
            var esa = end.Bounds.Inflate(MinSpace);
            if(esa.Contains(start.Point)) {
                return false;
            }
            // end port is included in start port expand area
            var ssa = start.Bounds.Inflate(MinSpace);
            if(ssa.Contains(end.Point)) {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Builds one orthogonal route between two candidates. The start's axis is the primary
        /// direction xd, and yd is perpendicular to it. Vector2D(xd, a, b) places a on xd and b on
        /// yd, so one branch serves both horizontal and vertical starts. Each branch returns as
        /// soon as its case matches.
        /// </summary>
        Vector2D[] BuildSteppedRoute(PointPortInfo start, PointPortInfo end) {
            // prepare free port info for not connected points
            FixNotConnectedPoints(ref start, ref end);
            // validate start and end ports
            var validPair = IsValidPair(start, end);

            // primary and secondary directions
            var xd = start.Axis;
            var yd = Vector2D.PerpendicularDirection(xd);

            // xc and yc are the centres of what Beetween returns for the two nodes' spans on each
            // axis, used as mid-channel coordinates. needBackward (next statement) is true when
            // the nodes' xd spans are more than MinSpace apart and the end node lies in the
            // direction the start faces. Example: Sign 1, start span 0..100, end 200..300 gives
            // Math.Sign(100 - 200) = -1 ≠ 1, so it is true.
            var xc = start.Bounds.Interval(xd).Beetween(end.Bounds.Interval(xd)).Center;
            var yc = start.Bounds.Interval(yd).Beetween(end.Bounds.Interval(yd)).Center;

            // type of flow (forward/backward)
            var needBackward = start.Bounds.Interval(xd).DistanceTo(end.Bounds.Interval(xd)) > MinSpace &&
                                Math.Sign(start.Bounds.Interval(xd).End - end.Bounds.Interval(xd).Start) != start.Sign;

            // both ports on the same axis
            if(start.Axis == end.Axis) {
                // both ports has opposite forward flow direction
                if(start.Sign != end.Sign || !validPair) {
                    // both ports has backward flow direction
                    if(needBackward || !validPair) {
                        // ports at the same level
                        if(start.Point[yd] == end.Point[yd]) {
                            // Ports facing each other with equal yd coordinates are joined by a
                            // single straight segment.
                            return new[] { start.BasePoint, end.BasePoint };
                        }
                        // 4 points route 
                        return new[] {
                            start.BasePoint,
                            new Vector2D(xd, xc, start.Point[yd]),
                            new Vector2D(xd, xc, end.Point[yd]),
                            end.BasePoint
                        };
                    } else {
                        // both ports has forward flow direction

                        // Boundaries edge here Y coord when just connect two points
                        var x1 = start.Point[xd] + Margin * start.Sign;
                        // Ports on one axis with opposite signs and the end not ahead: both routes
                        // first step Margin outward from their own edges (x1, x2).
                        var x2 = end.Point[xd] + Margin * end.Sign;
                        // If the nodes are separated on yd by more than MinSpace, the crossing
                        // runs at yc, between the nodes.
                        if(start.Bounds.Interval(yd).DistanceTo(end.Bounds.Interval(yd)) > MinSpace) {
                            // just connect two points at the mid level
                            return new[] {
                                start.BasePoint,
                                new Vector2D(xd, x1, start.Point[yd]),
                                new Vector2D(xd, x1, yc),
                                new Vector2D(xd, x2, yc),
                                new Vector2D(xd, x2, end.Point[yd]),
                                end.BasePoint
                            };
                        } else {
                            // Otherwise the crossing runs Margin outside the union of both bounds.
                            // The side chosen is the one with the smaller sum of yd distances from
                            // the two ports.
                            var y1 = start.Bounds.Union(end.Bounds).Interval(yd).Start - Margin;
                            var y2 = start.Bounds.Union(end.Bounds).Interval(yd).End + Margin;
                            // If a stub's outward coordinate falls within the other node's span
                            // inflated by Margin, and the leg to y would overlap that node on yd,
                            // the stub is pushed past the other node's edge plus Margin so the leg
                            // clears it.
                            var y = Math.Abs(start.Point[yd] - y1) + Math.Abs(end.Point[yd] - y1) < Math.Abs(start.Point[yd] - y2) + Math.Abs(end.Point[yd] - y2) ? y1 : y2;

                            // x mid edge included in end port expand area
                            if(end.Bounds.Interval(xd).Inflate(Margin).Includes(x1)) {
                                // and y is acceptable outside end node
                                if(new Interval(start.Point[yd], y).Overlap(end.Bounds.Interval(yd))) {
                                    x1 = end.Bounds.Interval(xd).Edge(start.Sign) + Margin * start.Sign;
                                }
                            }
                            // x mid edge included in start port expand area
                            if(start.Bounds.Interval(xd).Inflate(Margin).Includes(x2)) {

                                if(new Interval(end.Point[yd], y).Overlap(start.Bounds.Interval(yd))) {
                                    x2 = start.Bounds.Interval(xd).Edge(end.Sign) + Margin * end.Sign;
                                }
                            }



                            // Six points: start, out along xd, over to the crossing level, across,
                            // back to the end's level, end.
                            return new[] {
                                start.BasePoint,
                                new Vector2D(xd, x1, start.Point[yd]),
                                new Vector2D(xd, x1, y),
                                new Vector2D(xd, x2, y),
                                new Vector2D(xd, x2, end.Point[yd]),
                                end.BasePoint
                            };
                        }
                    }
                }
            }

            // Ports on perpendicular axes. Cases are tried in order, from the simplest shape to
            // the detour.
            if(start.Axis != end.Axis) {
                // 3 points route one of the ports has forward flow
                if(Math.Sign(end.Point[xd] - start.Point[xd]) == start.Sign && Math.Sign(end.Point[yd] - start.Point[yd]) != end.Sign) {
                    // Single corner route. The end lies ahead of the start along xd, and the
                    // start's yd position is on the side the end faces. Example: a Right start at
                    // (0,0) and a Top end at (100,50) give corner (100,0).
                    return new[] {
                        start.BasePoint,
                        new Vector2D(xd, end.Point[xd], start.Point[yd]),
                        end.BasePoint
                    };
                }
                // 5 points route start port has forward flow
                if(Math.Sign(end.Point[xd] - start.Point[xd]) == start.Sign && needBackward) {
                    // The end is ahead and its node is clear on xd. The route turns at xc, reaches
                    // Margin beyond the end's face, and enters the end from its side.
                    var my = end.Point[yd] + Margin * end.Sign;
                    return new[] {
                        start.BasePoint,
                        new Vector2D(xd, xc, start.Point[yd]),
                        new Vector2D(xd, xc, my),
                        new Vector2D(xd, end.Point[xd], my),
                        end.BasePoint
                    };
                }
                // 5 points route end port has forward flow
                if(start.Bounds.Interval(yd).DistanceTo(end.Bounds.Interval(yd)) > MinSpace && Math.Sign(start.Bounds.Interval(yd).End - end.Bounds.Interval(yd).Start) == end.Sign) {
                    // The nodes are separated on yd and the start node lies on the side the end
                    // faces. The route steps Margin out from the start, crosses at yc, and enters
                    // the end.
                    var mx = start.Point[xd] + Margin * start.Sign;
                    return new[] {
                        start.BasePoint,
                        new Vector2D(xd, mx, start.Point[yd]),
                        new Vector2D(xd, mx, yc),
                        new Vector2D(xd, end.Point[xd], yc),
                        end.BasePoint
                    };
                }
                // boundary edge of next layer
                var bx = SignMinMax(start.Point[xd], end.Bounds.Interval(xd).Edge(start.Sign), start.Sign) + Margin * start.Sign;
                // Fallback detour. bx is the farther, along the start's sign, of the start point
                // and the end node's edge chosen by that sign. yb is found the same way for the
                // end. Each gets Margin added, so the route wraps outside both nodes.
                var yb = SignMinMax(end.Point[yd], start.Bounds.Interval(yd).Edge(end.Sign), end.Sign) + Margin * end.Sign;
                return new[] {
                        start.BasePoint,
                        new Vector2D(xd, bx, start.Point[yd]),
                        new Vector2D(xd, bx, yb),
                        new Vector2D(xd, end.Point[xd], yb),
                        end.BasePoint
                    };

            }

            // both ports on the same side of the node and in the same direction
            if(start.Axis == end.Axis && start.Sign == end.Sign) {
                // Boundaries edge here Y coord when just connect two points
                var x1 = start.Point[xd] + Margin * start.Sign;
                // Same axis and same sign: both ports face the same way. x is the stub that
                // reaches farther outward, so both ports can meet on one outer line. Example: Sign
                // 1 with x1 = 125 and x2 = 180 gives x = 180.
                var x2 = end.Point[xd] + Margin * end.Sign;
                var x = start.Sign > 0 ? Math.Max(x1, x2) : Math.Min(x1, x2);
                // x in start node bounds
                if(end.Bounds.Interval(yd).Includes(start.Point[yd])) {
                    // The start's yd level is within the end node, and the run from the start to x
                    // would cross it, so the route goes around the end node, Margin above or below
                    // it.
                    if(new Interval(start.Point[xd], x).Overlap(end.Bounds.Interval(xd))) {
                        var y1 = end.Bounds.Interval(yd).Start - Margin;
                        var y2 = end.Bounds.Interval(yd).End + Margin;
                        var y = Math.Abs(start.Point[yd] - y1) + Math.Abs(end.Point[yd] - y1) < Math.Abs(start.Point[yd] - y2) + Math.Abs(end.Point[yd] - y2) ? y1 : y2;
                        // 6 points route
                        return new[] {
                            start.BasePoint,
                            new Vector2D(xd, xc, start.Point[yd]),
                            new Vector2D(xd, xc, y),
                            new Vector2D(xd, x , y),
                            new Vector2D(xd, x , end.Point[yd]),
                            end.BasePoint
                        };
                    }
                }
                if(start.Bounds.Interval(yd).Includes(end.Point[yd])) {
                    if(new Interval(end.Point[xd], x).Overlap(start.Bounds.Interval(xd))) {
                        var y1 = start.Bounds.Interval(yd).Start - Margin;
                        var y2 = start.Bounds.Interval(yd).End + Margin;
                        var y = Math.Abs(end.Point[yd] - y1) + Math.Abs(end.Point[yd] - y1) < Math.Abs(end.Point[yd] - y2) + Math.Abs(end.Point[yd] - y2) ? y1 : y2;
                        // 6 points route
                        return new[] {
                            start.BasePoint,
                            new Vector2D(xd, x1, start.Point[yd]),
                            new Vector2D(xd, x1, y),
                            new Vector2D(xd, x2 , y),
                            new Vector2D(xd, x2 , end.Point[yd]),
                            end.BasePoint
                        };
                    }
                }

                // Nothing blocks the outer line, so a U shape through x joins the ports.
                return new[] {
                    start.BasePoint,
                    new Vector2D(xd, x , start.Point[yd]),
                    new Vector2D(xd, x , end.Point[yd]),
                    end.BasePoint
                };


            }

            return new[] { start.BasePoint, end.BasePoint };

        }
        /// <summary>
        /// Replace not connected to node points by port info
        /// </summary>
        void FixNotConnectedPoints(ref PointPortInfo start, ref PointPortInfo end) {
            // With both ends free, the start faces the side given by the angle of the start-to-end
            // vector, and the end faces the opposite side. A single free end faces opposite the
            // connected end's side, which gives every free point a usable Axis and Sign.
            if(start.Port == null && end.Port == null) {
                var dp = end.BasePoint - start.BasePoint;
                var side = ConnectionLayoutEngine.ConnectionPortRay.GetSide(dp.Angle.ConvertToDegrees());
                start = new PointPortInfo(start.BasePoint, side);
                end = new PointPortInfo(end.BasePoint, ChangeSide(side));
            }

            if(start.Port == null && end.Port != null) {
                start = new PointPortInfo(start.BasePoint, ChangeSide(end.Side));
            }

            if(start.Port != null && end.Port == null) {
                end = new PointPortInfo(end.BasePoint, ChangeSide(start.Side));
            }
        }

        /// <summary>
        /// Runs build on every candidate pair and keeps the route with the smallest total length.
        /// The first shortest route wins on ties.
        /// </summary>
        Vector2D[] BuildBestRoute(PointPortInfo[] startPortCandidates, PointPortInfo[] endPortCandidates, Func<PointPortInfo, PointPortInfo, Vector2D[]> build) {
            var minLenght = double.MaxValue;
            Vector2D[] minRoute = null;
            // The local function updates minLenght and minRoute captured from the enclosing
            // method, so both loops share one running minimum.
            void TestRoute(PointPortInfo startPort, PointPortInfo endPort) {
                var route = build(startPort, endPort);
                var l = GetRouteLenght(route);
                if(minLenght > l) {
                    minLenght = l;
                    minRoute = route;
                }
            }
            // try pairs of ports that are not inside each other's expanded bounds first
            foreach(var startCandidate in startPortCandidates) {
                foreach(var endCandidate in endPortCandidates) {
                    if(IsValidPair(startCandidate, endCandidate)) {
                        TestRoute(startCandidate, endCandidate);
                    }
                }
            }
            // if not found probably intersect node bounds
            if(minRoute == null) {
                // Only if no pair passed IsValidPair are all pairs tried, so overlapping nodes
                // still get a route.
                foreach(var startCandidate in startPortCandidates) {
                    foreach(var endCandidate in endPortCandidates) {
                        TestRoute(startCandidate, endCandidate);
                    }
                }
            }
            return minRoute;
        }

        /// <summary>
        /// Returns the value lying farther in the direction of sign: the maximum for positive, the
        /// minimum otherwise.
        /// </summary>
        double SignMinMax(double a, double b, int sign) => sign > 0 ? Math.Max(a, b) : Math.Min(a, b);


        /// <summary>
        /// Resolution order: the PointPort's own point, then the centre of the owner's bounding
        /// box, then Vector2D.Empty when there is no owner.
        /// </summary>
        static Vector2D GetPoint(ConnectionPort port) {
            if(port is PointPort pointPort) {
                return pointPort.Point;
            }
            if(port.Owner != null) {
                return port.Owner.GetBoundingBox().Center;
            }
            return Vector2D.Empty;
        }

        /// <summary>
        /// Builds an orthogonal path from custom route points whose orientations alternate. The
        /// path runs from the start port, to where its perpendicular meets routePoints[1]'s line,
        /// through one corner per consecutive pair up to routePoints[c-2], to the end crossing, to
        /// the end port. Example: c = 5 gives corners for pairs (1,2) and (2,3), so six path
        /// points.
        /// </summary>
        static List<Vector2D> BuildCustomPath(ISupportConnectionLayout connection) {
            // Two or fewer custom points return null, and the caller falls back to automatic
            // routing.
            if(connection.CustomRoutePointsCount <= 2) {
                return null;
            }
            var path = new List<Vector2D>();
            var routePoints = connection.GetCustomRoute().ToArray();
            var c = routePoints.Length;

            // Null here means the neighbouring route point has Undefined orientation, so the whole
            // custom path is abandoned.
            var start = RayLineCross(connection.StartPort, routePoints[1]);
            var end = RayLineCross(connection.EndPort, routePoints[c - 2]);

            if(start == null || end == null) {
                return null;
            }


            if(c == 2) {
                return null;
            }

            path.Add(GetPoint(connection.StartPort));
            path.Add((Vector2D)start);
            for(var i = 1; i < c - 2; i++) {
                var rp1 = routePoints[i];
                var rp2 = routePoints[i + 1];

                // can not build path by route points with same orientation or empty orientation
                if(rp1.Orientation == CustomRoutePointOrientation.Undefined || rp2.Orientation == CustomRoutePointOrientation.Undefined || rp1.Orientation == rp2.Orientation) {
                    return null;
                }

                // A Horizontal rp1 describes a horizontal line through rp1 and a vertical one
                // through rp2. Their corner is (rp2.X, rp1.Y), and the Vertical case is the
                // mirror.
                path.Add(rp1.Orientation == CustomRoutePointOrientation.Horizontal ? new Vector2D(rp2.Point.X, rp1.Point.Y) : new Vector2D(rp1.Point.X, rp2.Point.Y));
            }
            path.Add((Vector2D)end);
            path.Add(GetPoint(connection.EndPort));

            return path;
        }
        /// <summary>
        /// Projects the port's point onto the route point's line. A Horizontal point keeps the
        /// port's X and takes the route Y, and a Vertical point does the reverse. Undefined gives
        /// null, and any other value gives Vector2D.Empty.
        /// </summary>
        static Vector2D? RayLineCross(ConnectionPort port, ICustomRoutePoint routePoint) {
            var p = GetPoint(port);
            Vector2D? cross = routePoint.Orientation switch {
                CustomRoutePointOrientation.Horizontal => new Vector2D(p.X, routePoint.Point.Y),
                CustomRoutePointOrientation.Vertical => new Vector2D(routePoint.Point.X, p.Y),
                CustomRoutePointOrientation.Undefined => null,
                _ => Vector2D.Empty,
            };

            return cross;
        }
    }
}
