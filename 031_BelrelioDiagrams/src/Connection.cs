/*
 * Keeps a connector's route points and draws them in one of three ways: as a straight polyline, as
 * an orthogonal polyline with rounded corners, or as a cubic Bezier, then adds end caps and text.
 * SetPoints is how computed routes arrive. It swaps in new route and crossing points, recomputes
 * the point halfway along the route and invalidates the visuals. Drawing reads Points through
 * GetConnectionGeometry, which hands each straight piece to BuildLoopPath so the line hops over
 * crossing points with small arcs. A user-edited CustomRoute is kept in step with the endpoints by
 * RefreshCustomRoute, and port updates ask the page layout to reroute.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Belrelio.Core;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;

namespace Belrelio.Diagrams
{
    [StoredClass("Diagrams.Connection")]
    public class Connection : TextConnectionBase, ISupportCaps, ISupportConnectionLayout, ISupportCornerRounding
    {
        public static readonly AutomatedPropertyKey StartCapPropertyKey = new AutomatedPropertyKey(LineCap.Empty);
        public static readonly AutomatedPropertyKey EndCapPropertyKey = new AutomatedPropertyKey(LineCap.Empty);
        public static readonly AutomatedPropertyKey RouteTypePropertyKey = new AutomatedPropertyKey();
        public static readonly AutomatedPropertyKey CustomRoutePropertyKey = new AutomatedPropertyKey(new CustomRoute());
        public static readonly AutomatedPropertyKey CornerRadiusPropertyKey = new AutomatedPropertyKey();
        public static readonly AutomatedPropertyKey ShowLoopsPropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Serves as the arc radius of a crossing hop, as the distance from a segment end within
        /// which no hop is drawn, and as the gap below which RefreshCustomRoute merges custom route
        /// points.
        /// </summary>
        const double MinimumCustomRouteClearance = 5d;

        public Connection()
        {
            StyleName = "Connection";
        }

        [UpdatesVisuals]
        [Styled(typeof (ISupportCaps))]
        [AutomatedProperty(IsNotNull = true)]
        public LineCap StartCap
        {
            get
            {
                return (LineCap) GetValue(StartCapPropertyKey);
            }
            set
            {
                SetValue(StartCapPropertyKey, value);
            }
        }

        [AutomatedProperty(IsNotNull = true)]
        [Styled(typeof (ISupportCaps))]
        [UpdatesVisuals]
        public LineCap EndCap
        {
            get
            {
                return (LineCap) GetValue(EndCapPropertyKey);
            }
            set
            {
                SetValue(EndCapPropertyKey, value);
            }
        }

        [AutomatedProperty(DefaultValue = ConnectionRouteType.Polyline, IsNotNull = true)]
        [UpdatesVisuals]
        [UpdateConnections]
        public ConnectionRouteType RouteType
        {
            get
            {
                return (ConnectionRouteType) GetValue(RouteTypePropertyKey);
            }
            set
            {
                SetValue(RouteTypePropertyKey, value);
            }
        }

        [AutomatedProperty(IsNotNull = true)]
        [UpdatesVisuals]
        [UpdateConnections]
        public CustomRoute CustomRoute
        {
            get
            {
                return (CustomRoute) GetValue(CustomRoutePropertyKey);
            }
            set
            {
                SetValue(CustomRoutePropertyKey, value);
            }
        }

        [Styled(typeof (ISupportCornerRounding))]
        [UpdatesVisuals]
        [AutomatedProperty(DefaultValue = 10d, IsNotNull = true)]
        public double CornerRadius
        {
            get
            {
                return (double) GetValue(CornerRadiusPropertyKey);
            }
            set
            {
                SetValue(CornerRadiusPropertyKey, value);
            }
        }

        /// <summary>
        /// The rectangle spans StartPoint to EndPoint and is flipped to positive size, so a start
        /// of (10,10) and an end of (0,5) give a box at (0,5) sized 10 by 5.
        /// </summary>
        public Rectangle2D GetBaseRectangle()
        {
            return new Rectangle2D(StartPoint, EndPoint - StartPoint).GetPositiveRectangle();
        }

        /// <summary>
        /// A curve with exactly four points is bounded from its Bezier shape, because its two
        /// control points can lie away from the drawn line; every other route is bounded by its
        /// points.
        /// </summary>
        public override Rectangle2D GetBoundingBox()
        {
            if (Points.Count > 0)
                if (RouteType == ConnectionRouteType.Curve && Points.Count == 4)
                    return GeometryUtilities.GetCubicBezierBoundingBox(Points[0], Points[1], Points[2], Points[3], 50);
                else
                    return GeometryUtilities.CalculateBounds(Points);
            return Rectangle2D.Empty;
        }

        /// <summary>
        /// Takes the vector from the second point back to the first, which points out of the line
        /// at its start, and converts its angle to degrees; with fewer than two points the angle is
        /// 0.
        /// </summary>
        public double GetStartAngle()
        {
            if (Points.Count > 1)
            {
                return GeometryUtilities.ConvertToDegrees((Points[0] - Points[1]).Angle);
            }
            return 0;
        }

        /// <summary>
        /// Uses the vector from the next-to-last point to the last, so the end cap follows the
        /// line's final direction outward.
        /// </summary>
        public double GetEndAngle()
        {
            if (Points.Count > 1)
            {
                return GeometryUtilities.ConvertToDegrees((Points[Points.Count - 1] - Points[Points.Count - 2]).Angle);
            }
            return 0;
        }

        protected DrawingPathGeometry GetConnectionGeometry()
        {
            switch(RouteType)
            {
                // Route types without their own case, including a Curve whose point count is not
                // four, are drawn by the polyline branch.
                default:
                case ConnectionRouteType.Polyline:
                    var result = new DrawingPathGeometry(Points[0], false, false);
                    for (int i = 1; i < Points.Count; i++)
                    {
                        result.Add(BuildLoopPath(LoopPoints, Points[i - 1], Points[i]));
                    }
                    return result;
                case ConnectionRouteType.OrthogonalPolyline:
                    var points = Points.Select(point => point).ToArray();

                    double cornerRadius = CornerRadius;

                    var lines = new List<DrawingLineGeometry>();

                    for (int i = 0; i < points.Length - 1; ++i)
                    {
                        var delta = points[i + 1] - points[i];

                        // A zero-length segment is kept untrimmed, so its line starts and ends at
                        // the original point and the corner curve that follows begins there.
                        if (delta.Length < 1e-9)
                        {
                            lines.Add(new DrawingLineGeometry(points[i], points[i + 1]));
                        }
                        else
                        {
                            double length = delta.Length;

                            // Each segment gives up at most half its length to one corner, so the
                            // two corners on a segment never overlap; for a segment of length 12
                            // and CornerRadius 10, each end is trimmed by 6.
                            double startLength = Math.Min(length / 2, cornerRadius);
                            double endLength = startLength;

                            // The first and last segments keep their outer ends, so the path still
                            // begins at the first route point and finishes at the last.
                            if (i == 0)
                                startLength = 0;

                            if (i == points.Length - 2)
                                endLength = 0;

                            delta = delta.GetNormalized();

                            var start = points[i] + delta * startLength;
                            var end = points[i] + delta * (length - endLength);

                            lines.Add(new DrawingLineGeometry(start, end));
                        }
                    }

                    var path = new DrawingPathGeometry(Points.First(), false, false);

                    for (int i = 0; i < lines.Count; i++)
                    {
                        // Hops are found against the trimmed line, so a crossing that falls inside
                        // a rounded corner gets no arc.
                        var connectionPath = BuildLoopPath(LoopPoints, lines[i].StartPoint, lines[i].EndPoint);
                        path.Add(connectionPath);

                        if (i != lines.Count - 1)
                        {
                            // The corner curve uses the original corner as its control point; for
                            // points (0,0),(100,0),(100,50) with radius 10, the lines are
                            // (0,0)-(90,0) and (100,10)-(100,50), joined by a curve from (90,0)
                            // through control (100,0) to (100,10).
                            path.AddQuadraticBezier(points[i+1], lines[i+1].StartPoint);
                        }
                    }

                    return path;

                // Exactly four points: start, two control points, end. Like GetBoundingBox, a curve
                // that has no control points yet (a toolbox prototype, a new route) is drawn as a polyline.
                case ConnectionRouteType.Curve when Points.Count == 4:

                    var startPoint = Points.First();
                    var endPoint = Points.Last();
                    var controlPoint1 = Points[1];
                    var controlPoint2 = Points[2];

                    DrawingPathGeometry pathGeometry = new DrawingPathGeometry(startPoint, false, false);
                    
                    pathGeometry.AddCubicBezier(controlPoint1, controlPoint2, endPoint);

                    return pathGeometry;
            }
        }
        /// <summary>
        /// Построение гладкого пути со "скачками" в виде дуг в точках пересечения с прямой, 
        /// образованной стартовой и финальной точкой
        /// </summary>
        /// <param name="loopPoint">Точки, в которых необходимо построить петлю</param>
        /// <param name="start">Начальная точка последней прямолинейной части пути(в порядке рисования)</param>
        /// <param name="end">Конечная точка последней прямолинейной части пути(в порядке рисования)</param>
        /// <returns>Список сегментов, образующий путь между двумя точками(не включает стартовую точку)</returns>
        private static List<DrawingSegment> BuildLoopPath(IEnumerable<Vector2D> loopPoint, Vector2D start, Vector2D end)
        {
            // This single straight segment to end is what comes back when there are no crossing
            // points or none lie on this segment.
            var result = new List<DrawingSegment>();
            result.Add(new DrawingLineSegment(end));
            if (loopPoint == null || loopPoint.Count() == 0)
                return result;

            // a, b and c are the coefficients of the line a·x + b·y + c = 0 through start and end,
            // so |a·x + b·y + c| / sqrt(a² + b²) below is a point's distance from that line.
            double a = end.Y - start.Y;
            double b = start.X - end.X;
            double c = -(start.X * a + start.Y * b);

            // step is the clearance as a fraction of the segment length; for a segment of length
            // 100 it is 0.05, so crossings within 5 units of either end are ignored.
            double step = MinimumCustomRouteClearance / (end - start).Length;

            // A crossing counts when it lies within 1 unit of the line and its parameter along
            // start to end is between step and 1 − step.
            var coincidedPoints = loopPoint.Where(p => Math.Abs((a * p.X + b * p.Y + c) / Math.Sqrt(a * a + b * b)) < 1 
                    && GeometryUtilities.GetParamOfPointOnLine(start, end, p).IsBetween(step, 1 - step)).ToList();
            if (coincidedPoints.Count == 0)
                return result;

            var pathBuilder = new List<DrawingSegment>();

            // Sorting by the parameter along the segment puts the hops in drawing order from start
            // to end.
            coincidedPoints.Sort((u,v) => Math.Sign(GeometryUtilities.GetParamOfPointOnLine(start, end, u) - GeometryUtilities.GetParamOfPointOnLine(start, end, v)));

            var previousPoint = start;

            var vector = (end - start).GetNormalized()*MinimumCustomRouteClearance;

            foreach (var point in coincidedPoints)
            {
                // A crossing closer than the clearance to the previous hop's exit point or to end
                // has no room for an arc; the path runs straight to it if it lies further along,
                // and otherwise it is dropped.
                if (Math.Abs((point - previousPoint).Length) < MinimumCustomRouteClearance || Math.Abs((point - end).Length) < MinimumCustomRouteClearance)
                {
                    if (GeometryUtilities.GetParamOfPointOnLine(start, end, point) > GeometryUtilities.GetParamOfPointOnLine(start, end, previousPoint))
                    {
                        pathBuilder.Add(new DrawingLineSegment(point));
                        continue;
                    }
                    continue;
                }
                // Each hop runs straight to 5 units before the crossing, then draws a large arc of
                // radius 5 to 5 units past it; the sweep direction depends on whether the segment
                // runs left to right.
                pathBuilder.Add(new DrawingLineSegment(point - vector));
                pathBuilder.Add(new DrawingArcSegment { EndPoint = point + vector, IsLargeArc = true, Size = new Vector2D(MinimumCustomRouteClearance, MinimumCustomRouteClearance), SweepDirection = start.X < end.X ? DrawingSweepDirection.Clockwise : DrawingSweepDirection.CounterClockwise  });

                // Spacing for the next crossing is measured from where this arc ends.
                previousPoint = point + vector;
            }

            // This closing segment to end stands in for the plain result built at the top, which
            // is discarded.
            pathBuilder.Add(new DrawingLineSegment(end));

            return pathBuilder;
        }

        /// <summary>
        /// The line is drawn first, then the caps at its ends, then the text, so caps and text are
        /// painted over the line.
        /// </summary>
        protected override void DrawContent(IDrawingContext context)
        {
            DrawConnection(context);
            DrawLineCaps(context);
            this.DrawText(context);
        }

        void DrawLineCaps(IDrawingContext context)
        {
            // Caps sit on the first and last route points, turned by the outward angles from
            // GetStartAngle and GetEndAngle.
            this.DrawLineCap(context, StartCap, Points.First(), GetStartAngle());
            this.DrawLineCap(context, EndCap, Points.Last(), GetEndAngle());
        }

        void DrawConnection(IDrawingContext context)
        {
            context.DrawGeometry(GetConnectionGeometry(), Stroke, this.GetPen());
        }

        /// <summary>
        /// points backs Points and reaches callers only through the read-only pointsCollection
        /// wrapper; SetPoints replaces both together.
        /// </summary>
        IList<Vector2D> points;
        ReadOnlyCollection<Vector2D> pointsCollection;

        public IList<Vector2D> Points
        {
            get
            {
                if (pointsCollection == null)
                {
                    points = new List<Vector2D>();
                    pointsCollection = new ReadOnlyCollection<Vector2D>(points);
                }
                // A connection with no routed points yet reads as a straight line from StartPoint
                // to EndPoint with MiddlePoint at their midpoint, so readers never get an empty
                // list.
                if (points.Count == 0)
                {
                    points.Add(StartPoint);
                    points.Add(EndPoint);
                    MiddlePoint = (StartPoint + EndPoint)/2;
                }
                return pointsCollection;
            }
        }

        IList<Vector2D> loopPoints;
        ReadOnlyCollection<Vector2D> loopPointsCollection;

        /// <summary>
        /// Crossing points supplied by SetPoints, where BuildLoopPath draws hops; empty until
        /// SetPoints is called.
        /// </summary>
        public IList<Vector2D> LoopPoints
        {
            get
            {
                if (loopPointsCollection == null)
                {
                    loopPoints = new List<Vector2D>();
                    loopPointsCollection = new ReadOnlyCollection<Vector2D>(loopPoints);
                }
                return loopPointsCollection;
            }
        }

        /// <summary>
        /// Does nothing while the connection is not on a page; otherwise asks that page's layout
        /// manager to invalidate its routes.
        /// </summary>
        void InvalidateRoutes()
        {
            var page = GetPage();
            if (page != null)
                page.LayoutManager.InvalidateRoutes();
        }

        protected override void OnUpdatePort()
        {
            InvalidateRoutes();
        }

        /// <summary>
        /// pp itself becomes the route list and loopPoints the crossing list, with no copy taken.
        /// The count is compared before the swap, so PointCount is raised when going from 2 points
        /// to 4 but not from 4 to 4.
        /// </summary>
        public void SetPoints(IList<Vector2D> pp, IList<Vector2D> loopPoints)
        {
            bool pointCountChanged = points == null || points.Count != pp.Count;
            points = pp;
            this.loopPoints = loopPoints;
            pointsCollection = new ReadOnlyCollection<Vector2D>(points);
            loopPointsCollection = new ReadOnlyCollection<Vector2D>(loopPoints);
            CalculateMiddlePoint();
            // Both visuals and bounding box are invalidated, since the route points decide the
            // drawn geometry and GetBoundingBox alike.
            Invalidate(InvalidateMode.Visual | InvalidateMode.BoundingBox);
            if (pointCountChanged)
                RaisePropertyChanged("PointCount");
        }

        /// <summary>
        /// MiddlePoint becomes the point at half the total route length. For (0,0),(10,0),(10,30)
        /// the length is 40. The first segment ends at 10, short of 20, so the point lands 10/30 of
        /// the way along the second segment, at (10,10). With zero total length no segment passes
        /// the test and MiddlePoint keeps its old value.
        /// </summary>
        protected void CalculateMiddlePoint()
        {
            var points = Points;
            double length = 0;
            for (int i = 0; i < points.Count - 1; i++)
            {
                length += (points[i + 1] - points[i]).Length;
            }
            double l = 0;
            for (int i = 0; i < points.Count - 1; i++)
            {
                var vector = (points[i + 1] - points[i]);
                double t = vector.Length;
                if (l + t > length/2)
                {
                    MiddlePoint = points[i] + vector*((length/2 - l) /t);
                    return;
                }
                l += (points[i + 1] - points[i]).Length;
            }
        }

        /// <summary>
        /// Crossings with other connections are drawn as small arcs (loops).
        /// </summary>
        [AutomatedProperty(DefaultValue = true, IsNotNull = true)]
        [UpdatesVisuals]
        [UpdateConnections]
        public bool ShowLoops
        {
            get { return (bool)GetValue(ShowLoopsPropertyKey); }
            set { SetValue(ShowLoopsPropertyKey, value); }
        }

        /// <summary>
        /// Drops the user-adjusted route, so the layout routes the connection again.
        /// </summary>
        public void ResetCustomRoute()
        {
            CustomRoute = new CustomRoute();
        }

        int ISupportConnectionLayout.CustomRoutePointsCount { get { return CustomRoute.Points.Count; } }

        /// <summary>
        /// The iterator reads CustomRoute when enumeration starts, so it yields the route current
        /// at that moment rather than at the call.
        /// </summary>
        IEnumerable<ICustomRoutePoint> ISupportConnectionLayout.GetCustomRoute()
        {
            foreach(var item in CustomRoute.Points)
            {
                yield return item;
            }
        }

        protected override void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs args)
        {
            base.OnPropertyChanged(args);
            // Moving either endpoint re-anchors the custom route to the new geometry.
            if(args.PropertyName == "StartPoint" || args.PropertyName == "EndPoint")
            {
                RefreshCustomRoute();
            }

        }

        /// <summary>
        /// Only polyline routes are refreshed, and an empty custom route is left untouched. The
        /// steps run in order: re-anchor the ends, clear a three-point route whose ends already
        /// line up, merge close points of equal orientation, then remove repeated orientations.
        /// </summary>
        public void RefreshCustomRoute()
        {
            if (RouteType != ConnectionRouteType.OrthogonalPolyline && RouteType != ConnectionRouteType.Polyline)
                return;

            if (CustomRoute.Points.Count == 0)
                return;

            CustomRoute route = new CustomRoute();
            for (int i = 0; i < CustomRoute.Points.Count;i++)
            {
                // Inner points keep their positions. The first moves to the midpoint of the first
                // route segment and the last to the midpoint of the last, and every point keeps
                // its orientation. With a single custom point both branches apply and the last one
                // wins.
                Vector2D point = CustomRoute.Points[i].Point;

                    if (i == 0)
                    {
                        point = Points.Count > 1 ? (Points[0] + Points[1]) / 2 : Points[0];
                    }

                    if (i == CustomRoute.Points.Count - 1)
                    {
                        point = Points.Count > 1 ? (Points[Points.Count - 1] + Points[Points.Count - 2]) / 2 : Points[0];
                    }

                route.Points.Add(new CustomRoutePoint {Orientation = CustomRoute.Points[i].Orientation, Point = point});
            }

            CustomRoute = route;

            // With orientation X on both outer points, the route is cleared when start and end
            // share a Y, or when they share an X and the middle point's X is within 5 of it;
            // orientation Y works the same with the axes swapped.
            if (CustomRoute.Points.Count == 3)
            {
                var item1 = CustomRoute.Points[0];
                var item2 = CustomRoute.Points[2];
                var item3 = CustomRoute.Points[1];

                if (item1.Orientation == item2.Orientation)
                {
                    bool xEqual = (Math.Abs(StartPoint.X - EndPoint.X) < 1e-9);
                    bool yEqual = (Math.Abs(StartPoint.Y - EndPoint.Y) < 1e-9);
                    bool parallelOrientationWithCommonX = item1.Orientation == CustomRoutePointOrientation.X &&
                                                          yEqual;
                    bool parallelOrientationWithCommonY = item1.Orientation == CustomRoutePointOrientation.Y &&
                                                          xEqual;
                    bool coincidedYOrientationWithCommonX = item1.Orientation == CustomRoutePointOrientation.X &&
                                                            xEqual &&
                                                            Math.Abs(StartPoint.X - item3.Point.X) < 5;
                    bool coincidedXOrientationWithCommonY = item1.Orientation == CustomRoutePointOrientation.Y &&
                                                            yEqual &&
                                                            Math.Abs(StartPoint.Y - item3.Point.Y) <
                                                            5;

                    if (parallelOrientationWithCommonX || parallelOrientationWithCommonY || 
                        coincidedYOrientationWithCommonX || coincidedXOrientationWithCommonY)
                    {
                        CustomRoute = new CustomRoute();
                        return;
                    }
                }
            }

            route = new CustomRoute();

            // Where points i and i+2 have the same orientation and their compared coordinate (Y
            // for X, X for Y) differs by less than the clearance, two points are dropped. At i = 0
            // these are points 1 and 2, so the first point stays; elsewhere they are points i and
            // i+1. The index is advanced by hand to make these skips.
            for (int i = 0; i < CustomRoute.Points.Count;)
            {
                if (i < CustomRoute.Points.Count - 2)
                {
                    var p1 = CustomRoute.Points[i];
                    var p2 = CustomRoute.Points[i + 2];
                    if (p1.Orientation == p2.Orientation && p1.Orientation == CustomRoutePointOrientation.X)
                    {
                        if (Math.Abs(p1.Point.Y - p2.Point.Y) < MinimumCustomRouteClearance)
                        {
                            if (i == 0)
                            {
                                route.Points.Add(CustomRoute.Points[i++]);
                            }
                            i += 2;
                            continue;
                        }
                    }

                    if (p1.Orientation == p2.Orientation && p1.Orientation == CustomRoutePointOrientation.Y)
                    {
                        if (Math.Abs(p1.Point.X - p2.Point.X) < MinimumCustomRouteClearance)
                        {
                            if (i == 0)
                            {
                                route.Points.Add(CustomRoute.Points[i++]);
                            }
                            i += 2;
                            continue;
                        }
                    }
                }
                route.Points.Add(CustomRoute.Points[i++]);
            }

            // After a merge the shorter route is assigned and the whole refresh runs again on it,
            // since a merge can bring new neighbours within the clearance; the final pass then
            // runs on whatever route results.
            if (route.Points.Count < CustomRoute.Points.Count)
            {
                CustomRoute = route;
                RefreshCustomRoute();
            }

            route = new CustomRoute();

            // Consecutive points with the same orientation are cut to the first of each run, so X,
            // X, Y becomes X, Y.
            for (int i = 0; i < CustomRoute.Points.Count; ++i)
            {
                if (i == 0 || CustomRoute.Points[i].Orientation != CustomRoute.Points[i - 1].Orientation)
                {
                    route.Points.Add(CustomRoute.Points[i]);
                }
            }

            if (route.Points.Count < CustomRoute.Points.Count)
            {
                CustomRoute = route;
            }
        }
    }
}
