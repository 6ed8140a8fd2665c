/*
 * Routes the connections of a drawing. It gathers connections and obstacle elements from a
 * composite element and wraps each connection end as a port with a point and a direction, then
 * picks a route for each connection from its route type. Stepped and RoundedStepped connections
 * without a usable custom route are laid out on a grid graph built from obstacle margins and port
 * border points: two searches, one from each end, meet in the middle, and a chain of straightening
 * passes cleans up the grid path. After every route is built, overlapping autolayout segments are
 * pushed apart, loop points are recorded at crossings, and changed paths are written back to the
 * connections. All of this lives in instance fields, so the steps of LayoutConnections depend on
 * one another's results; Initial clears the lists at the start of each call, while the graph and
 * search arrays are reused and only grown.
 */
using Belrelio.Drawing;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing.Connections
{
    /// <summary>
    /// Автолэйаут коннекций
    /// </summary>
    public class ConnectionLayoutEngine
    {
        #region Builder support classes

        /// <summary>
        /// Pairs one connection with the working state of a routing pass. Route settings are read
        /// through from the connection, while Path, LoopPoints, Ignore and the two port wrappers
        /// are filled in by the engine and pushed back by UpdatePoints.
        /// </summary>
        public class ConnectionItem
        {
            public ConnectionRouteType RouteType
            {
                get { return connection.RouteType; }
            }

            public bool ShowLoops
            {
                get { return connection.ShowLoops; }
            }

            public int CustomRoutePointsCount
            {
                get
                {
                    return connection.CustomRoutePointsCount;
                }
            }

            public IEnumerable<ICustomRoutePoint> GetCustomRoute()
            {
                return connection.GetCustomRoute();
            }

            private readonly ISupportConnectionLayout connection;

            public ConnectionItem(ISupportConnectionLayout connection)
            {
                this.connection = connection;
            }

            /// <summary>
            /// Writes Path and LoopPoints back only when either differs from what the connection
            /// already holds, compared point by point within 1e-9 by IsEq, so an unchanged route
            /// causes no SetPoints call.
            /// </summary>
            public void UpdatePoints()
            {
                if (!IsEq(connection.Points, Path) || !IsEq(connection.LoopPoints, LoopPoints))
                {
                    connection.SetPoints(Path, LoopPoints);
                }
            }

            /// <summary>
            /// Итоговый путь соединения
            /// </summary>
            public List<Vector2D> Path { get; set; }

            /// <summary>
            /// Точки пересечения лини соедниний
            /// </summary>
            public List<Vector2D> LoopPoints { get; set; }

            /// <summary>
            /// Игнорирование элементов при прокладывании соединений
            /// </summary>
            public bool[] Ignore { get; set; }
        
            /// <summary>
            /// Начальный порт
            /// </summary>
            public ConnectionPortWrapper StartPort { get; set; }

            /// <summary>
            /// Конечный порт
            /// </summary>
            public ConnectionPortWrapper EndPort { get; set; }
        }

        #endregion

        #region Support types

        /// <summary>
        /// Turns the different ways a connection end can be given (connector, point port, plain
        /// port, connection point) into one port, a direction angle in degrees and a point, which
        /// the router reads instead of the original objects.
        /// </summary>
        public class ConnectionPortWrapper
        {
            public ConnectionPortWrapper()
            {
            }

            public ConnectionPortWrapper(Connector connector)
            {
                // A connector contributes its master side: the port, the direction and the point
                // all come from the master.
                Port = connector.MasterPort;
                DirectionAngle = connector.GetMasterDirection();
                Point = connector.GetMasterPoint();
            }

            public ConnectionPortWrapper(PointPort pointPort)
            {
                Port = pointPort;
                DirectionAngle = pointPort.DirectionAngle;
                Point = pointPort.Point;
            }

            /// <summary>
            /// A PointPort keeps its own point and direction. Any other port has no exit direction,
            /// so it gets angle 0, which PortBorderPoint reads as rightward, and the centre of its
            /// owner's bounding box as its point, or Vector2D.Empty when it has no owner.
            /// </summary>
            public ConnectionPortWrapper(ConnectionPort port)
            {
                if (port is PointPort)
                {
                    var pointPort = port as PointPort;
                    Port = pointPort;
                    DirectionAngle = pointPort.DirectionAngle;
                    Point = pointPort.Point;
                }
                else
                {
                    Port = port;
                    DirectionAngle = 0;
                    Point = port.Owner != null ? port.Owner.GetBoundingBox().Center : Vector2D.Empty;
                }
            }

            /// <summary>
            /// Port, point and direction all come from the connection point, which is the form
            /// PortCorrection receives from the port strategy.
            /// </summary>
            public ConnectionPortWrapper(ConnectionPoint connectionPoint)
            {
                Port = connectionPoint.Port;
                Point = connectionPoint.GetPoint();
                DirectionAngle = connectionPoint.GetDirection();
            }

            /// <summary>
            /// Порт соединения
            /// </summary>
            public ConnectionPort Port { get; set; }

            /// <summary>
            /// Направление выхода соединения из порта
            /// </summary>
            public double DirectionAngle { get; set; }

            /// <summary>
            /// Координаты порта
            /// </summary>
            public Vector2D Point { get; set; }

            /// <summary>
            /// Null when no port is set, so callers can test the owner without checking Port first.
            /// </summary>
            public IConnectable Owner
            {
                get
                {
                    return Port != null ? Port.Owner : null;
                }
            }

            /// <summary>
            /// When true, PortBorderPoint returns the port point unchanged, BuildXSetYSet adds its
            /// coordinates with key 2 and without snapping, AdjustmentGraph limits turning at its
            /// grid vertex, and InflectionPointFix leaves the point next to it in place.
            /// </summary>
            public bool IsCustomRoutePort { get; set; }
        }

        /// <summary>
        /// A point on a rectangle side together with that side, used as an axis-aligned ray leaving
        /// the rectangle. The static helpers test whether two rays, or a ray and a rectangle, meet,
        /// and build the bends that join two rays.
        /// </summary>
        public class ConnectionPortRay
        {
            public ConnectionPortSide Side;
            public Vector2D Point;

            /// <summary>
            /// Starts the ray at the middle of the requested side of rect; an int outside the four
            /// sides leaves Point at its default value.
            /// </summary>
            public ConnectionPortRay(Rectangle2D rect, int side)
            {
                Side = (ConnectionPortSide)side;

                switch (Side)
                {
                    case ConnectionPortSide.Left:
                        Point = rect.LeftCenter;
                        break;
                    case ConnectionPortSide.Right:
                        Point = rect.RightCenter;
                        break;
                    case ConnectionPortSide.Top:
                        Point = rect.TopCenter;
                        break;
                    case ConnectionPortSide.Bottom:
                        Point = rect.BottomCenter;
                        break;
                }
            }

            public ConnectionPortRay(Vector2D point, ConnectionPortSide side)
            {
                Point = point;
                Side = side;
            }

            /// <summary>
            /// Unit direction of a side in screen coordinates, where Y grows downward: Bottom is
            /// (0, 1) and Top is (0, -1); any other value throws.
            /// </summary>
            public static Vector2D GetRayDirection(ConnectionPortSide side)
            {
                switch (side)
                {
                    case ConnectionPortSide.Right:
                        return new Vector2D(1, 0);
                    case ConnectionPortSide.Bottom:
                        return new Vector2D(0, 1);
                    case ConnectionPortSide.Left:
                        return new Vector2D(-1, 0);
                    case ConnectionPortSide.Top:
                        return new Vector2D(0, -1);
                    default:
                        throw new Exception("Incorrect side");
                }
            }

            /// <summary>
            /// Maps an angle in degrees to a side through
            /// GeometryUtilities.GetRectangleAngleInDegrees. The quotient by 90 picks Right for 0,
            /// Bottom for 1, Left for 2 and Top for 3, and any other quotient throws.
            /// </summary>
            public static ConnectionPortSide GetSide(double angleInDegrees)
            {
                switch (GeometryUtilities.GetRectangleAngleInDegrees(angleInDegrees) / 90)
                {
                    case 0:
                        return ConnectionPortSide.Right;
                    case 1:
                        return ConnectionPortSide.Bottom;
                    case 2:
                        return ConnectionPortSide.Left;
                    case 3:
                        return ConnectionPortSide.Top;
                    default:
                        throw new Exception("Incorrect angle");
                }
            }

            public Vector2D GetRayDirection()
            {
                return GetRayDirection(Side);
            }

            /// <summary>
            /// Decides whether two rays can be joined directly by comparing their start points with
            /// border. Rays on the same side always count as crossing.
            /// </summary>
            public static bool Cross(ConnectionPortRay ray1, ConnectionPortRay ray2, double border)
            {
                int s1 = (int)ray1.Side;
                int s2 = (int)ray2.Side;
                Vector2D v1 = ray1.Point;
                Vector2D v2 = ray2.Point;

                if (s1 == s2)
                {
                    return true;
                }
                // For pairs whose numeric side values XOR to 2, ray2's point must lie at least 2 *
                // border beyond ray1's point in ray1's own direction. For example, with ray1 Right
                // at X 0 and border 10, the result is true only when v2.X >= 20.
                if ((s1 ^ s2) == 2)
                {
                    switch (ray1.Side)
                    {
                        case ConnectionPortSide.Left:
                            return v1.X - v2.X >= 2 * border;
                        case ConnectionPortSide.Right:
                            return v2.X - v1.X >= 2 * border;
                        case ConnectionPortSide.Top:
                            return v1.Y - v2.Y >= 2 * border;
                        case ConnectionPortSide.Bottom:
                            return v2.Y - v1.Y >= 2 * border;
                    }
                }

                // Points closer than border on either axis are too near to be joined with one
                // bend.
                if (Math.Abs(v1.X - v2.X) < border || Math.Abs(v1.Y - v2.Y) < border)
                {
                    return false;
                }

                // For the remaining pairs, ray2's point must lie in the direction ray1 points, and
                // ray2 must point back across toward ray1's line. Example: ray1 Bottom at (0, 0)
                // and ray2 Left at (50, 100); v2 is below and ray2 faces toward X 0, so both parts
                // hold and the result is true.
                switch (ray1.Side)
                {
                    case ConnectionPortSide.Top:
                    case ConnectionPortSide.Bottom:
                        return v2.Y > v1.Y ^ (ray1.Side == ConnectionPortSide.Top) && v2.X > v1.X ^ (ray2.Side == ConnectionPortSide.Right);
                    case ConnectionPortSide.Left:
                    case ConnectionPortSide.Right:
                        return v1.X < v2.X ^ (ray1.Side == ConnectionPortSide.Left) && v1.Y < v2.Y ^ (ray2.Side == ConnectionPortSide.Bottom);
                }
                return false;
            }

            /// <summary>
            /// True when rect lies in the ray's path: the ray's point must fall inside the
            /// rectangle's span across the ray, and the rectangle must reach past the point in the
            /// ray's direction; for Left this means rect.Left &lt; v.X.
            /// </summary>
            public static bool Cross(ConnectionPortRay ray, Rectangle2D rect)
            {
                Vector2D v = ray.Point;

                switch (ray.Side)
                {
                    case ConnectionPortSide.Left:
                        return rect.Top <= v.Y && rect.Bottom >= v.Y && rect.Left < v.X;
                    case ConnectionPortSide.Right:
                        return rect.Top <= v.Y && rect.Bottom >= v.Y && rect.Right > v.X;
                    case ConnectionPortSide.Top:
                        return rect.Left <= v.X && rect.Right >= v.X && rect.Top < v.Y;
                    case ConnectionPortSide.Bottom:
                        return rect.Left <= v.X && rect.Right >= v.X && rect.Bottom > v.Y;
                }

                return false;
            }

            /// <summary>
            /// Builds the bend points between two rays, leaving out both start points. The rays are
            /// mapped into a local frame in which ray1 starts at the origin and points along +Y.
            /// The case is chosen from ray2's local direction and its local start vd, and the
            /// points are mapped back with the inverse transform.
            /// </summary>
            public static Vector2D[] BuildMiddlePath(ConnectionPortRay ray1, ConnectionPortRay ray2, double border)
            {
                Vector2D v11 = ray1.Point;
                Vector2D v12 = ray1.Point + ray1.GetRayDirection();
                Vector2D v13 = ray1.Point + ray1.GetRayDirection().Rotate(Math.PI / 2);
                Vector2D v21 = ray2.Point;
                Vector2D v22 = ray2.Point + ray2.GetRayDirection();
                Vector2D v23 = ray2.Point + ray2.GetRayDirection().Rotate(Math.PI / 2);
                var o1r1r2 = new Vector2D(0, 0);
                var p11 = new Vector2D(0, 1);
                var p21 = new Vector2D(1, 0);

                // t1 maps ray1's point, a point one unit along the ray and a point one unit along
                // its rotated direction onto (0, 0), (0, 1) and (1, 0). t2 is built from the same
                // three pairs swapped, so it maps local points back to the drawing.
                var t1 = AffineTransform.CreateByPoints(v11, v12, v13, o1r1r2, p11, p21);
                var t2 = AffineTransform.CreateByPoints(o1r1r2, p11, p21, v11, v12, v13);

                var vs = t1.Apply(v21);
                var ve = t1.Apply(v22);
                t1.Apply(v23);

                // Side of ray2's direction in the local frame: Bottom means the same way as ray1,
                // Top the opposite way, Left and Right across it.
                var side = GetSide(GeometryUtilities.ConvertToDegrees((ve - vs).Angle));
                var path = new List<Vector2D>();

                Vector2D vd = vs;
                switch (side)
                {
                    case ConnectionPortSide.Bottom:
                        // When ray2 starts ahead of ray1 (vd.Y > 0), the route bends halfway; vd
                        // (40, 100) gives (0, 50) and (40, 50). Otherwise it steps sideways
                        // halfway and passes border behind vd before turning to it.
                        if (vd.Y > 0)
                        {
                            path.Add(new Vector2D(0, vd.Y / 2.0));
                            path.Add(new Vector2D(vd.X, vd.Y / 2.0));
                        }
                        else
                        {
                            path.Add(new Vector2D(vd.X / 2.0, 0));
                            path.Add(new Vector2D(vd.X / 2.0, vd.Y - border));
                            path.Add(new Vector2D(vd.X, vd.Y - border));
                        }
                        break;
                    case ConnectionPortSide.Top:
                        // Opposite direction: the crossing line is placed border beyond the
                        // farther of the origin and vd. With vd (40, 100) and border 20 this gives
                        // (0, 120) and (40, 120).
                        double height = Math.Max(0, vd.Y) + border;
                        path.Add(new Vector2D(0, height));
                        path.Add(new Vector2D(vd.X, height));
                        break;
                    case ConnectionPortSide.Left:
                        // Ray2 points across. If vd lies beyond the origin in X, the route climbs
                        // to at least border, crosses to border past vd.X and drops to vd.Y; if vd
                        // only lies ahead in Y, one corner at (0, vd.Y) is enough; otherwise it
                        // steps out by border and crosses halfway.
                        if (vd.X > 0)
                        {
                            double h1 = vd.Y > border ? vd.Y / 2.0 : border;
                            path.Add(new Vector2D(0, h1));
                            path.Add(new Vector2D(vd.X + border, h1));
                            path.Add(new Vector2D(vd.X + border, vd.Y));
                        }
                        else if (vd.Y > 0)
                        {
                            path.Add(new Vector2D(0, vd.Y));
                        }
                        else
                        {
                            path.Add(new Vector2D(0, border));
                            path.Add(new Vector2D(vd.X / 2.0, border));
                            path.Add(new Vector2D(vd.X / 2.0, vd.Y));
                        }
                        break;
                    case ConnectionPortSide.Right:
                        // Mirror of the Left case, with the X test and the border offset reversed.
                        if (vd.X < 0)
                        {
                            double h1 = vd.Y > border ? vd.Y / 2.0 : border;
                            path.Add(new Vector2D(0, h1));
                            path.Add(new Vector2D(vd.X - border, h1));
                            path.Add(new Vector2D(vd.X - border, vd.Y));
                        }
                        else if (vd.Y > 0)
                        {
                            path.Add(new Vector2D(0, vd.Y));
                        }
                        else
                        {
                            path.Add(new Vector2D(0, border));
                            path.Add(new Vector2D(vd.X / 2.0, border));
                            path.Add(new Vector2D(vd.X / 2.0, vd.Y));
                        }
                        break;
                }
                return path.Select(p => t2.Apply(p)).ToArray();
            }
        }

        /// <summary>
        /// A custom route point whose coordinates are kept as whole numbers. The setter uses
        /// Math.Round, which sends halves to the even neighbour, so 2.5 becomes 2 and 3.5 becomes
        /// 4.
        /// </summary>
        public class IntegerCustomRoutePoint : ICustomRoutePoint
        {
            public Vector2D Point
            {
                get
                {
                    return point;
                }
                set
                {
                    point = new Vector2D(Math.Round(value.X), Math.Round(value.Y));
                }
            }
            private Vector2D point;

            public CustomRoutePointOrientation Orientation { get; set; }

            public IntegerCustomRoutePoint(ICustomRoutePoint routePoint)
            {
                Point = routePoint.Point;
                Orientation = routePoint.Orientation;
            }
        }

        #endregion

        #region Params & Properties

        // Значение для бесконечности
        private const int Inf = 715827882;
        
        // Ширина ребра по умолчанию
        private const int DefaultEdgeWidth = 50;

        // Ширина ребра вход - выход по умолчанию
        private const int DefaultEdgeWidth2 = 200;

        // Перепологаемая граница области
        private int Border;

        // Список соединение
        private readonly List<ConnectionItem> connectionList = new List<ConnectionItem>();

        // Хранение игнорирования при проили соединений на определённые уже проложенные пути
        private readonly Dictionary<List<Vector2D>, bool[]> ignoreForConnections = new Dictionary<List<Vector2D>, bool[]>();

        // Список автолэйаутнутых соединений
        private readonly List<List<Vector2D>> autolayoutPathList = new List<List<Vector2D>>();

        // Список всех элементов
        private List<IDrawingElement> elements;

        // Список границ всех элементов
        private List<Rectangle2D> elementBoundBoxes;

        // Список всех портов для проставления точек перекрёстка
        private readonly List<ConnectionPortWrapper> ports = new List<ConnectionPortWrapper>();

        // Структура для проверки нахождения прямоугольника в наборе
        private RectangleSet rectangleSet;

        // Данные первого порта
        private ConnectionPortWrapper startPort;

        // Данные второго порта
        private ConnectionPortWrapper endPort;

        // Номер вершины начала
        private int startVertex;

        // Номер вершины конца
        private int endVertex;

        // Точка начала
        private Vector2D realStart;

        // Точка конца
        private Vector2D realEnd;

        // Высота строящегося графа
        private int height;

        // Ширина строящегося графа
        private int width;

        // Число вершин
        private int n;

        // Матрица весов ребер
        private int[,] w;

        // Матрица смежности расширенная
        private int[,] go;

        // Список координат X
        private readonly List<int> x = new List<int>();

        // Список координат Y
        private readonly List<int> y = new List<int>();

        // Хеш-таблица координат X
        private readonly Dictionary<int, int> xSet = new Dictionary<int, int>();

        // Хеш-таблица координат Y
        private readonly Dictionary<int, int> ySet = new Dictionary<int, int>();

        // Счетчик для bfs
        private int bfsCounter;

        // Концы очереди с обеих сторон
        private int tail, head;
        
        // В очереди уже pointer.В очереди в череду bfs
        private int[] inQueue;

        // На какой обход в ширину обновлялось расстояние от первой вершины
        private int[] col1;
        
        // На какой обход в ширину обновлялось расстояние от второй вершины
        private int[] col2;

        // Расстояние от первой вершины
        private int[] d1;
        
        // Расстояние от второй вершины
        private int[] d2;

        // Откуда пришёл обход в ширину для первой вершины
        private int[] parent1;

        // Откуда пришёл обход в ширину для второй вершины
        private int[] parent2;
        
        // Очередь для обхода в ширину
        // Ограничение на размер - вершины могут повторяться в очереди bfs
        // Поэтому сделано в 5 раз больше
        private int[] q;

        // Стратегия поиска правильного положения порта
        private IPortConnectionStrategy portConnectionStrategy;

        // Иметь ли препятствия
        private bool withObstacles;
        #endregion

        #region Main methods

        /// <summary>
        /// Основной метод для автоматической прокладки соединений
        /// </summary>
        /// <param name="rootElement">Схема, где необходимо проложить соединения</param>
        /// <param name="portConnectionStrategy">Стратегия пересоздания порта соединения</param>
        /// <param name="withObstacles">Иметь ли препятствия</param>
        /// <param name="minBorder">Минимальный зазор между диаграммой и соединением</param>
        public void LayoutConnections(ICompositeDrawingElement rootElement, IPortConnectionStrategy portConnectionStrategy, bool withObstacles, int minBorder)
        {
            // Each stage reads fields set by the one before it, so this order must stay: Initial,
            // BuildXSetYSet, BuildGraph, AdjustmentGraph, routing of every item, ImpositionFix,
            // FindCrossPoint.
            this.portConnectionStrategy = portConnectionStrategy;
            this.withObstacles = withObstacles;

            Border = minBorder;
            Initial(rootElement);
            // Initial sets elements and rectangleSet only when it finds connections, so nothing
            // after this return may run without them.
            if (connectionList.Count == 0)
            {
                return;
            }

            BuildXSetYSet();

            BuildGraph();

            AdjustmentGraph();

            // All items are routed on the same graph. ExtractPath lowers the weights of the edges
            // each grid route uses, and HierarchyFix compares each new route with the autolayout
            // paths added before it, so the order of connectionList affects the result.
            foreach (ConnectionItem item in connectionList)
            {
                switch (item.RouteType)
                {
                    case ConnectionRouteType.Stepped:
                        AdvancedAutolayoutAlgorithm(item);
                        break;
                    case ConnectionRouteType.RoundedStepped:
                        AdvancedAutolayoutAlgorithm(item);
                        break;
                    case ConnectionRouteType.Curved:
                        CurvedAlgorithm(item);
                        break;
                    default:
                        StraightAlgotithm(item);
                        break;
                }
                // LoopPoints is reset for every item before FindCrossPoint fills it. Only Stepped
                // and RoundedStepped items without custom points join autolayoutPathList, the list
                // that ImpositionFix and later HierarchyFix calls work on.
                item.LoopPoints = new List<Vector2D>();
                if (IsAutolayout(item) && item.CustomRoutePointsCount == 0)
                {
                    autolayoutPathList.Add(item.Path);
                }
            }

            ImpositionFix();

            FindCrossPoint();
            {
                // Pushes each route back to its connection, but only where it changed.
                foreach (ConnectionItem item in connectionList)
                {
                    item.UpdatePoints();
                }
            }
        }

        /// <summary>
        /// Поиск точек перекрестка прочерченных линий
        /// </summary>
        private void FindCrossPoint()
        {
            // Finds every proper crossing between segments of two different loopable connections
            // and gives the crossing point to the connection whose segment is closer to
            // horizontal. Each pair of connections is visited once (j > i), so each crossing of
            // two segments is recorded once.
            for (int i = 0; i < connectionList.Count; ++i)
            {
                if (!IsLoopable(connectionList[i]))
                {
                    continue;
                }
                List<Vector2D> path1 = connectionList[i].Path;
                for (int j1 = 0; j1 < path1.Count - 1; j1++)
                {
                    Vector2D v11 = path1[j1];
                    Vector2D v12 = path1[j1 + 1];

                    // Line through the segment in the form a*x + b*y + c = 0. For a segment from
                    // (0, 5) to (10, 5), a is 0, b is 10 and c is -50.
                    double a1 = (v11.Y - v12.Y);
                    double b1 = (v12.X - v11.X);
                    double c1 = -(a1 * v11.X + b1 * v11.Y);
                    for (int j = i + 1; j < connectionList.Count; ++j)
                    {
                        if (!IsLoopable(connectionList[j]))
                        {
                            continue;
                        }
                        List<Vector2D> path2 = connectionList[j].Path;
                        for (int j2 = 0; j2 < path2.Count - 1; j2++)
                        {
                            Vector2D v21 = path2[j2];
                            Vector2D v22 = path2[j2 + 1];

                            double a2 = (v21.Y - v22.Y);
                            double b2 = (v22.X - v21.X);
                            double c2 = -(a2 * v21.X + b2 * v21.Y);

                            // Cramer's rule on the two line equations. A determinant near zero
                            // means the segments are parallel or collinear, and such pairs get no
                            // crossing point.
                            double z = MathUtilities.Det(a1, b1, a2, b2);
                            if (Math.Abs(z) <= 1e-9)
                            {
                                continue;
                            }
                            double x = -MathUtilities.Det(c1, b1, c2, b2) / z;
                            double y = -MathUtilities.Det(a1, c1, a2, c2) / z;
                            var intersectPoint = new Vector2D(x, y);
                            double param1 = GeometryUtilities.GetParamOfPointOnLine(v11, v12, intersectPoint);
                            double param2 = GeometryUtilities.GetParamOfPointOnLine(v21, v22, intersectPoint);

                            // Both parameters must lie strictly inside their segments, so segments
                            // that only touch at an end point, such as consecutive bends sharing a
                            // corner, add no loop.
                            if (param1 > 1e-9 && param1 < 0.999999999 && param2 > 1e-9 && param2 < 0.999999999)
                            {
                                double ang1 = (v12 - v11).Angle;
                                double ang2 = (v22 - v21).Angle;
                                // The segment whose angle has the larger |cos| is the more
                                // horizontal one and receives the point. A horizontal segment
                                // crossing a vertical one compares 1 against 0.
                                if (Math.Abs(Math.Cos(ang1)) > Math.Abs(Math.Cos(ang2)))
                                {
                                    connectionList[i].LoopPoints.Add(intersectPoint);
                                }
                                else
                                {
                                    connectionList[j].LoopPoints.Add(intersectPoint);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Простой алгоритм - таже соединяет точки с портов независимо от направления
        /// </summary>
        /// <param name="item">Соединение</param>
        public void StraightAlgotithm(ConnectionItem item)
        {
            // Joins the two port points through the custom route points in order, with straight
            // segments and no obstacle checks.
            var path = new List<Vector2D>();
            path.Add(item.StartPort.Point);
            path.AddRange(item.GetCustomRoute().Select(p => p.Point));
            path.Add(item.EndPort.Point);
            item.Path = path;
        }

        /// <summary>
        /// Простой алгоритм для прямых кривых линий
        /// </summary>
        /// <param name="item">Соединение</param>
        public void CurvedAlgorithm(ConnectionItem item)
        {
            var path = new List<Vector2D>();
            path.Add(item.StartPort.Point);

            // Exactly two custom points become the two middle control points. Otherwise each
            // control point is placed half the port-to-port distance along its own port's
            // direction: ports at (0, 0) facing 0 and (100, 0) facing 180 both give (50, 0).
            if (item.CustomRoutePointsCount == 2)
            {
                foreach (ICustomRoutePoint point in item.GetCustomRoute())
                {
                    path.Add(point.Point);
                }
            }
            else
            {
                double length = (item.EndPort.Point - item.StartPort.Point).Length / 2;
                path.Add(item.StartPort.Point + Vector2D.FromPolar(length, GeometryUtilities.ConvertToRadians(item.StartPort.DirectionAngle)));
                path.Add(item.EndPort.Point + Vector2D.FromPolar(length, GeometryUtilities.ConvertToRadians(item.EndPort.DirectionAngle)));
            }

            path.Add(item.EndPort.Point);
            item.Path = path;
        }

        /// <summary>
        /// Автолейоут(прокладка по найденному базовому пути) на строящемося графе
        /// </summary>
        /// <param name="item">Соединение</param>
        public void AutolayoutAlgorithm(ConnectionItem item)
        {
            // The grid route from BuildBasicPath is placed between the two port points.
            // BuildMainPath then reads the startPort and endPort fields that BuildBasicPath set
            // for this same item, so the two calls must stay paired.
            item.Path = new List<Vector2D>();
            item.Path.Add(item.StartPort.Point);
            item.Path.AddRange(BuildBasicPath(item.StartPort, item.EndPort));
            item.Path.Add(item.EndPort.Point);
            BuildMainPath(item);
        }

        /// <summary>
        /// Продвинутый автолейоут - если существует кастомный роут - строят он, иначе построение на графе
        /// </summary>
        /// <param name="item">Соединение</param>
        public void AdvancedAutolayoutAlgorithm(ConnectionItem item)
        {
            // BuildCustomPath returns null when the custom route is missing, too short or not
            // alternating, and the item then falls back to the grid route.
            List<Vector2D> path = BuildCustomPath(item);
            if (path == null)
            {
                AutolayoutAlgorithm(item);
                return;
            }
            item.Path = path;
        }
        #endregion

        #region Support functions

        public bool IsAutolayout(ConnectionItem item)
        {
            // Only the two stepped route types are routed on the grid, collect grid ports and take
            // part in ImpositionFix.
            return item.RouteType == ConnectionRouteType.Stepped || item.RouteType == ConnectionRouteType.RoundedStepped;
        }

        public bool IsLoopable(ConnectionItem item)
        {
            // Loops are drawn only where the connection asks for them and its segments are
            // straight lines; Curved routes never get loop points.
            return item.ShowLoops && (
                item.RouteType == ConnectionRouteType.Stepped ||
                item.RouteType == ConnectionRouteType.RoundedStepped ||
                item.RouteType == ConnectionRouteType.Straight);
        }

        #endregion

        #region Corrections

        /// <summary>
        /// Коррекция портов при соединениях в случае блоков с одним портом
        /// </summary>
        private void PortCorrection()
        {
            // One request per connection, in connectionList order. The loop below relies on
            // requestList[i] still matching connectionList[i] after the strategy has processed the
            // list.
            var requestList = new List<PortConnectionStrategyRequest>();
            foreach (ConnectionItem item in connectionList)
            {
                requestList.Add(new PortConnectionStrategyRequest(item.StartPort.Port, item.EndPort.Port));
            }

            portConnectionStrategy.RequestProcessing(requestList, elements, Border);

            for (int i = 0; i < connectionList.Count; ++i)
            {
                ConnectionItem item = connectionList[i];
                PortConnectionStrategyRequest request = requestList[i];
                // Only ends that the strategy marks as updated are replaced, rebuilt from the
                // request's connection point.
                if (request.IsUpdatedStart())
                {
                    item.StartPort = new ConnectionPortWrapper(request.StartPoint);
                }
                if (request.IsUpdatedEnd())
                {
                    item.EndPort = new ConnectionPortWrapper(request.EndPoint);
                }
            }
        }

        #endregion

        #region Initializing

        /// <summary>
        /// Первичное устройство данные
        /// </summary>
        /// <param name="rootElement">Корневая диаграмма с соединением</param>
        private void Initial(ICompositeDrawingElement rootElement)
        {
            // Clears the per-call collections so nothing from an earlier layout carries over. The
            // graph is rewritten by BuildGraph, and the search arrays are separated by bfsCounter
            // stamps.
            connectionList.Clear();
            ports.Clear();
            autolayoutPathList.Clear();
            ignoreForConnections.Clear();
            xSet.Clear();
            ySet.Clear();

            var fullList = new List<IDrawingElement>();
            var onlyWholeFullList = new List<IDrawingElement>();
            // Collects the elements twice: once expanding every group to find connections inside
            // them, and once expanding only Whole elements (the page, its layers), which leaves
            // every other group as a single obstacle.
            BuildFullElementList(rootElement, fullList, false, withObstacles);
            BuildFullElementList(rootElement, onlyWholeFullList, true, withObstacles);

            // Every element that supports connection layout becomes an item, including connections
            // nested inside groups, because fullList expands every group.
            foreach (IDrawingElement drawingElement in fullList)
            {
                var connection = drawingElement as ISupportConnectionLayout;
                if (connection != null)
                {
                    var item = new ConnectionItem(connection);
                    connectionList.Add(item);
                    InitialPorts(item, connection.StartPort, connection.EndPort, connection.StartPoint, connection.EndPoint);
                }
            }
            
            if (connectionList.Count > 0)
            {
                // Obstacles come only from onlyWholeFullList and leave out connections, so one
                // line never blocks another. Their bounding boxes feed the rectangle set that
                // every CanPut check uses.
                elements = onlyWholeFullList.Where(x => !(x is IConnection)).ToList();
                elementBoundBoxes = elements.Select(element => element.GetBoundingBox()).ToList();

                rectangleSet = new RectangleSet(elementBoundBoxes);
                rectangleSet.RebuildData();
                // Port correction runs after the rectangle set exists and before ports are
                // collected, so the collected wrappers are the corrected ones.
                PortCorrection();
                foreach (ConnectionItem item in connectionList)
                {
                    // Only stepped items add their port coordinates to the grid.
                    if (IsAutolayout(item))
                    {
                        ports.Add(item.StartPort);
                        ports.Add(item.EndPort);
                    }
                }
            }
        }

        /// <summary>
        /// Anything that is not an ILayoutElement, or whose LayoutElementIgnoreKind is Ignore, is
        /// dropped together with its children. A composite is expanded when it is Whole or when
        /// onlyWhole is false; otherwise it is treated as one leaf. Leaves are kept only when
        /// obstacles are wanted, but connections are always kept.
        /// </summary>
        private void BuildFullElementList(IDrawingElement element, List<IDrawingElement> list, bool onlyWhole, bool withObstacles)
        {
            var layoutElement = element as ILayoutElement;
            if (layoutElement != null && layoutElement.LayoutElementIgnoreKind != LayoutElementIgnoreKind.Ignore)
            {
                var compositeElement = layoutElement as ICompositeDrawingElement;
                if (compositeElement != null && (layoutElement.LayoutElementGroupKind == LayoutElementGroupKind.Whole || !onlyWhole))
                {
                    foreach (IDrawingElement child in compositeElement.Elements)
                    {
                        BuildFullElementList(child, list, onlyWhole, withObstacles);
                    }
                }
                else if (withObstacles || element is IConnection)
                {
                    list.Add(element);
                }
            }
        }

        /// <summary>
        /// Each end uses its connector's master side when the port has an owner and a connector
        /// with a master port. Otherwise a point port is made at the raw end point, facing toward
        /// the other end.
        /// </summary>
        private void InitialPorts(ConnectionItem item, ConnectionPort startPort, ConnectionPort endPort, Vector2D startPoint, Vector2D endPoint)
        {
            Connector connectionStart = startPort == null || startPort.Owner == null ? null : ConnectionHelper.GetConnector(startPort);
            Connector connectionEnd = endPort == null || endPort.Owner == null ? null : ConnectionHelper.GetConnector(endPort);
            if (connectionStart != null && connectionStart.MasterPort != null)
            {
                item.StartPort = new ConnectionPortWrapper(connectionStart);
            }
            else
            {
                item.StartPort = BuildStartPort(startPoint, endPoint);
            }
            if (connectionEnd != null && connectionEnd.MasterPort != null)
            {
                item.EndPort = new ConnectionPortWrapper(connectionEnd);
            }
            else
            {
                item.EndPort = BuildEndPort(startPoint, endPoint);
            }

        }

        #endregion

        #region Building basic path

        /// <summary>
        /// Построение базового пути
        /// </summary>
        /// <param name="startPort"></param>
        /// <param name="endPort"></param>
        /// <returns></returns>
        public IList<Vector2D> BuildBasicPath(ConnectionPortWrapper startPort, ConnectionPortWrapper endPort)
        {
            // Sets the start and end vertices, runs both searches and turns their meeting point
            // into grid coordinates. The graph must already be built and adjusted.
            FindStartAndEndVertex(startPort, endPort);
            BfsRunner();
            return BuildAnswerPath();
        }

        /// <summary>
        /// Построение координат X и Y
        /// </summary>
        private void BuildXSetYSet()
        {
            // Each coordinate carries a key for its source: 0 for obstacle margins, 1 for ordinary
            // port border points, 2 for custom route ports. AddPoint keeps the first key a value
            // gets, so a value already added by an obstacle stays 0 even if a port lands on it.
            int key = 0;

            // Добавялем координаты точек границ объектов
            foreach (IDrawingElement element in elements)
            {
                Rectangle2D box = element.GetBoundingBox();

                // Each obstacle adds the lines Border outside its four edges, snapped to multiples
                // of Border / 2. Two corners are enough because AddPoint stores X and Y
                // separately.
                int pxf = SnapDouble(box.Left - Border);
                int pxt = SnapDouble(box.Right + Border);
                int pyf = SnapDouble(box.Top - Border);
                int pyt = SnapDouble(box.Bottom + Border);

                AddPoint(pxf, pyf, key);
                AddPoint(pxt, pyt, key);
            }

            key = 1;

            // Добавялем координаты точек границ с портов
            foreach (ConnectionPortWrapper port in ports)
            {
                if (port.IsCustomRoutePort)
                {
                    continue;
                }
                // An ordinary port adds the snapped point Border outside its owner in its exit
                // direction, so the grid has a line where the route leaves the port.
                Vector2D vector = PortBorderPoint(port, Border);
                AddPoint(SnapDouble(vector.X), SnapDouble(vector.Y), key);
            }

            key = 2;
            foreach (ConnectionPortWrapper port in ports)
            {
                if (port.IsCustomRoutePort)
                {
                    Vector2D vector = PortBorderPoint(port, Border);
                    // Custom route ports are rounded to whole numbers instead of snapped, so their
                    // lines lie on the custom point.
                    AddPoint((int)Math.Round(vector.X), (int)Math.Round(vector.Y), key);
                }
            }
            // width and height count the distinct grid columns and rows. x and y list those
            // coordinates in ascending order, and index i of x is column i of the graph.
            width = xSet.Count;
            height = ySet.Count;

            x.Clear();
            x.AddRange(xSet.Keys);
            x.Sort();

            y.Clear();
            y.AddRange(ySet.Keys);
            y.Sort();
        }

        private void BuildGraph()
        {
            // Cтроим граф
            n = width * height * 2;

            // The turn edge between a node's two vertices costs 25 on a non-empty grid. Distinct
            // integer coordinates are at least 1 apart, so a straight step costs at least 50 and a
            // turn is always cheaper.
            int defaultEdgeWeight = 214748364;
            if (x.Count > 0 && y.Count > 0)
            {
                defaultEdgeWeight = 25;
            }

            // The matrices are kept between calls and reallocated only when too small. Every row
            // up to n is rewritten below.
            if (w == null || w.GetLength(0) < n)
            {
                w = new int[n, 3];
                go = new int[n, 3];
            }
            
            // Columns 0 and 1 of go are the previous and next vertex in the same layer, and column
            // 2 is the twin on the other layer (i ^ 1). Even vertices step by 2 to the next
            // column, odd ones by 2 * width to the next row. Straight edges start blocked at Inf
            // and get real weights in the loop below.
            for (int i = 0; i < n; ++i)
            {
                w[i, 0] = Inf;
                w[i, 1] = Inf;
                w[i, 2] = defaultEdgeWeight;
                if (i % 2 == 0)
                {
                    go[i, 0] = i - 2;
                    go[i, 1] = i + 2;
                }
                else
                {
                    go[i, 0] = i - (2 * width);
                    go[i, 1] = i + (2 * width);
                }

                go[i, 2] = i ^ 1;
            }

            // A straight edge costs the coordinate gap times DefaultEdgeWidth, so a gap of 10
            // costs 500. Edges that would leave the grid get go = -1 instead of a weight.
            for (int i = 0; i < width; ++i)
            {
                for (int j = 0; j < height; ++j)
                {
                    int v = (i + j * width) * 2;
                    
                    if (i > 0)
                    {
                        w[v, 0] = (x[i] - x[i - 1]) * DefaultEdgeWidth;
                    }
                    else
                    {
                        go[v, 0] = -1;
                    }

                    if (i < width - 1)
                    {
                        w[v, 1] = (x[i + 1] - x[i]) * DefaultEdgeWidth;
                    }
                    else
                    {
                        go[v, 1] = -1;
                    }

                    if (j > 0)
                    {
                        w[v + 1, 0] = (y[j] - y[j - 1]) * DefaultEdgeWidth;
                    }
                    else
                    {
                        go[v + 1, 0] = -1;
                    }

                    if (j < height - 1)
                    {
                        w[v + 1, 1] = (y[j + 1] - y[j]) * DefaultEdgeWidth;
                    }
                    else
                    {
                        go[v + 1, 1] = -1;
                    }
                }
            }
        }

        /// <summary>
        /// Поиск вершин начала и конца на графе
        /// </summary>
        /// <param name="startPort">Начальный порт</param>
        /// <param name="endPort">Конечный порт</param>
        private void FindStartAndEndVertex(ConnectionPortWrapper startPort, ConnectionPortWrapper endPort)
        {
            // Stores the ports for BuildAnswerPath, BuildSimpleAnswerPath and BuildMainPath, and
            // finds the vertices nearest to the points Border outside each port.
            this.startPort = startPort;
            this.endPort = endPort;
            realStart = PortBorderPoint(startPort, Border);
            realEnd = PortBorderPoint(endPort, Border);

            startVertex = GetVertex(realStart, startPort.DirectionAngle);
            endVertex = GetVertex(realEnd, endPort.DirectionAngle);
        }

        /// <summary>
        /// Blocks the grid around each obstacle, reopens passages where obstacles meet, and limits
        /// turning on custom route lines. A blocked edge is first marked Inf + i + 1, which records
        /// the obstacle that blocked it, and is clamped to Inf at the end.
        /// </summary>
        private void AdjustmentGraph()
        {
            for (int i = 0; i < elements.Count; ++i)
            {
                Rectangle2D box = elements[i].GetBoundingBox();
                int indent = Border / 2;
                // x1 ends on the last column left of box.Left - Border / 2 and x2 on the first
                // column right of box.Right + Border / 2; y1 and y2 are found the same way for
                // rows. The margin lines this box added in BuildXSetYSet lie beyond those limits,
                // so each loop stops inside the array.
                int x1 = 0;
                while (x[x1 + 1] < box.Left - indent)
                {
                    ++x1;
                }

                int x2 = width - 1;
                while (x[x2 - 1] > box.Right + indent)
                {
                    --x2;
                }

                int y1 = 0;
                while (y[y1 + 1] < box.Top - indent)
                {
                    ++y1;
                }

                int y2 = height - 1;
                while (y[y2 - 1] > box.Bottom + indent)
                {
                    --y2;
                }

                // Columns strictly between x1 and x2 lose the vertical step from row y1 down into
                // the box and from row y2 up into it. Rows between y1 and y2 lose the horizontal
                // step from column x1 rightward and from x2 leftward. Only the inward direction is
                // blocked, so a route can still leave a box it starts inside.
                for (int j = x1 + 1; j <= x2 - 1; ++j)
                {
                    w[((j + y1 * width) * 2) + 1, 1] = Inf + i + 1;
                    w[((j + y2 * width) * 2) + 1, 0] = Inf + i + 1;
                }

                for (int j = y1 + 1; j <= y2 - 1; ++j)
                {
                    w[((x1 + j * width) * 2), 1] = Inf + i + 1;
                    w[((x2 + j * width) * 2), 0] = Inf + i + 1;
                }
            }

            // At a custom route port's vertex both turn edges are blocked, so a route must pass
            // straight through. If the port's line came only from custom ports (key 2), straight
            // travel on the other layer at that node is blocked too.
            foreach (ConnectionPortWrapper port in ports)
            {
                if (port.IsCustomRoutePort)
                {
                    Vector2D vector = PortBorderPoint(port, Border);
                    int vertex = GetVertex(vector, port.DirectionAngle);
                    int vx = vertex / 2 % width;
                    int vy = vertex / 2 / width;
                    w[vertex ^ 1, 2] = w[vertex, 2] =Inf;
                    if ((vertex % 2 == 0 && xSet[x[vx]] == 2) || (vertex % 2 == 1 && ySet[y[vy]] == 2))
                    {
                        w[vertex ^ 1, 1] = w[vertex ^ 1, 0] = Inf;
                    }
                }
            }

            // On every key-2 column the vertical-layer vertices cannot turn onto the horizontal
            // layer, and on every key-2 row the horizontal-layer vertices cannot turn onto the
            // vertical layer. A route can turn onto such a line, but it cannot turn off it.
            for (int i = 0; i < width; ++i)
            {
                if (xSet[x[i]] != 2)
                {
                    continue;
                }
                for (int j = 0; j < height; ++j)
                {
                    int v = (i + j * width) * 2;
                    w[v ^ 1, 2] = Inf;
                }
            }

            for (int i = 0; i < height; ++i)
            {
                if (ySet[y[i]] != 2)
                {
                    continue;
                }
                for (int j = 0; j < width; ++j)
                {
                    int v = (j + i * width) * 2 + 1;
                    w[v ^ 1, 2] = Inf;
                }
            }

            // An edge marked from both ends by two different obstacles lies where their margins
            // meet, so both directions reopen at DefaultEdgeWidth2. Every other mark above Inf
            // becomes plain Inf, the value Bfs treats as blocked. Example: obstacles 3 and 4 leave
            // an edge pair marked Inf + 4 and Inf + 5, and both become 200.
            for (int i = 0; i < n; ++i)
            {
                for (int j = 0; j <= 1; ++j)
                {
                    int v = go[i, j];
                    if (v != -1 && w[i, j] > Inf && w[v, 1 - j] > Inf && w[i, j] != w[v, 1 - j])
                    {
                        w[v, 1 - j] = w[i, j] = DefaultEdgeWidth2;
                    }
                    
                    if (w[i, j] > Inf)
                    {
                        w[i, j] = Inf;
                    }
                }
            }
        }

        /// <summary>
        /// Граф строится по типу met-in-the-middle
        /// Будут созданы два обхода bfs из одной вершины в другую и обратно
        /// в итоге будет iterator кратчайшее пересечение со строну start и с стороны end
        /// </summary>
        private void BfsRunner()
        {
            // The search arrays grow on demand and are otherwise reused. Their old contents are
            // ignored through the bfsCounter stamps in col1, col2 and inQueue.
            if (parent1 == null || parent1.Length < n)
            {
                parent1 = new int[n];
            }
            if (parent2 == null || parent2.Length < n)
            {
                parent2 = new int[n];
            }
            if (d1 == null || d1.Length < n)
            {
                d1 = new int[n];
            }
            if (d2 == null || d2.Length < n)
            {
                d2 = new int[n];
            }
            if (inQueue == null || inQueue.Length < n)
            {
                inQueue = new int[n];
                col1 = new int[n];
                col2 = new int[n];
            }

            // The queue is linear, not circular, and a vertex can be queued again after its
            // distance improves, hence room for five entries per vertex.
            int maxQ = n * 5;
            if (q == null || q.Length < maxQ)
            {
                q = new int[maxQ];
            }

            // The first run stamps col1 with one counter value and the second stamps col2 with the
            // next; BuildAnswerPath uses this to find vertices that both runs reached. q is left
            // holding the second run's queue.
            Bfs(parent1, d1, col1, startVertex, endVertex);
            Bfs(parent2, d2, col2, endVertex, startVertex);
        }

        /// <summary>
        /// Запуск bfs из вершины start и остановкой bfs в случае достижения вершиной vertex
        /// </summary>
        /// <param name="parent">Массив откуда пришел bfs</param>
        /// <param name="d">Массив расстояний</param>
        /// <param name="col">Массив цветов прошлых bfs</param>
        /// <param name="start">Вершина бfs</param>
        /// <param name="end">Вершина остановки bfs</param>
        private void Bfs(int[] parent, int[] d, int[] col, int start, int end)
        {
            // A label-correcting search rather than a plain breadth-first one: a vertex is relaxed
            // whenever a cheaper distance is found, and queued again unless it is already waiting.
            // The counter marks which entries of d, parent and col belong to this run, so the
            // arrays need no clearing.
            ++bfsCounter;
            tail = 0;
            head = 1;
            q[0] = start;
            d[start] = 0;
            // d[end] starts at Inf, so the early stop below cannot fire before end has been
            // reached. After that, the run ends at the first dequeued vertex farther away than the
            // best known distance to end.
            d[end] = Inf;
            col[start] = bfsCounter;
            inQueue[start] = bfsCounter;
            parent[start] = -1;

            while (tail != head)
            {
                int v = q[tail++];
                if (d[v] > d[end])
                {
                    break;
                }

                // Cleared on dequeue, so a later improvement can queue the vertex again.
                inQueue[v] = 0;

                for (int i = 0; i < 3; ++i)
                {
                    int to = go[v, i];
                    // go = -1 marks the grid boundary and weight Inf marks a blocked edge; neither
                    // is followed.
                    if (to == -1 || w[v, i] == Inf)
                    {
                        continue;
                    }
                    // An entry without this run's stamp holds a distance from an earlier run, so
                    // it is overwritten whatever its value.
                    if (d[to] <= d[v] + w[v, i] && col[to] == bfsCounter)
                    {
                        continue;
                    }

                    d[to] = d[v] + w[v, i];
                    parent[to] = v;

                    if (inQueue[to] == bfsCounter)
                    {
                        continue;
                    }

                    q[head++] = to;
                    // Both stamps are set on push: col marks d[to] as valid for this run, and
                    // inQueue stops a second copy from being queued before this one is dequeued.
                    col[to] = inQueue[to] = bfsCounter;
                }
            }
        }

        /// <summary>
        /// Построение ответа через bfs
        /// </summary>
        /// <returns></returns>
        private List<Vector2D> BuildAnswerPath()
        {
            int mid = -1;
            int ans = Inf;
            // Scans the second run's queue for vertices stamped by both runs and takes the one
            // with the smallest sum of both distances as the meeting point.
            for (int i = 0; i < head; ++i)
            {
                if (d1[q[i]] + d2[q[i]] < ans && col1[q[i]] == bfsCounter - 1 && col2[q[i]] == bfsCounter)
                {
                    mid = q[i];
                    ans = d1[q[i]] + d2[q[i]];
                }
            }

            // When no vertex carries both stamps, a route built only from the port geometry is
            // used, with no obstacle checks.
            if (mid == -1)
            {
                return BuildSimpleAnswerPath();
            }

            var path = new List<Vector2D>();
            // parent1 leads from mid back to the start, so the list is reversed to run from the
            // start to mid; parent2 then appends the points from mid onward to the end.
            ExtractPath(path, parent1, mid);

            path.Reverse();

            ExtractPath(path, parent2, mid);

            // The first and last grid points are doubled, and the points Border outside each port
            // are put at the two ends. AutolayoutAlgorithm then adds the port points themselves.
            if (mid != -1)
            {
                path.Insert(0, path[0]);
            }
            path.Insert(0, PortBorderPoint(startPort, Border));
            if (mid != -1)
            {
                path.Add(path.Last());
            }
            path.Add(PortBorderPoint(endPort, Border));
            return path;
        }

        /// <summary>
        /// Построение простого пути
        /// </summary>
        /// <returns></returns>
        private List<Vector2D> BuildSimpleAnswerPath()
        {
            // Builds a route from the ports alone. Two parallel exits meet on the midline between
            // the ports; perpendicular exits share one corner. Example: horizontal exits from (0,
            // 0) and (100, 60) give (50, 0) and (50, 60).
            Vector2D point1 = startPort.Point;
            Vector2D point2 = PortBorderPoint(startPort, Border);
            Vector2D point3 = PortBorderPoint(endPort, Border);
            Vector2D point4 = endPort.Point;
            if (IsHor(point1, point2) && IsHor(point3, point4))
            {
                double x = (point1.X + point4.X) / 2.0;
                point2.X = point3.X = x;
                return new List<Vector2D> { point2, point3 };
            }
            if (IsVert(point1, point2) && IsVert(point3, point4))
            {
                double y = (point1.Y + point4.Y) / 2.0;
                point2.Y = point3.Y = y;
                return new List<Vector2D> { point2, point3 };
            }
            if (IsVert(point1, point2) && IsHor(point3, point4))
            {
                return new List<Vector2D> { new Vector2D(point1.X, point4.Y) };
            }
            if (IsHor(point1, point2) && IsVert(point3, point4))
            {
                return new List<Vector2D> { new Vector2D(point4.X, point1.Y) };
            }
            return new List<Vector2D> { point2, point3 };
        }

        /// <summary>
        /// Построение пути с учётом расположения элементов
        /// </summary>
        /// <param name="item">Соединение</param>
        private void BuildMainPath(ConnectionItem item)
        {
            // Cleans up the raw grid route. The owners of both ports are left out of obstacle
            // checks for this path, and the resulting mask is stored on the item and in
            // ignoreForConnections under this list instance, where HierarchyFix2 later looks it up
            // by reference.
            var path = item.Path;
            var rectangles = new List<Rectangle2D>();

            if (startPort.Port.Owner != null)
            {
                rectangles.Add(startPort.Port.Owner.GetBoundingBox());
            }
            if (endPort.Port.Owner != null)
            {
                rectangles.Add(endPort.Port.Owner.GetBoundingBox());
            }

            rectangleSet.SetToIgnore(path, rectangles.ToArray());
            ignoreForConnections[path] = item.Ignore = rectangleSet.GetIgnore();

            StraighteningSegmInPath(path);

            // StraighteningAngleInPath looks only at the first four points, so it runs once on the
            // reversed path to treat the end and again after reversing back to treat the start,
            // each time followed by StraighteningJagInPath.
            path.Reverse();

            StraighteningAngleInPath(path, Border);

            StraighteningJagInPath(path, Border);

            path.Reverse();

            StraighteningAngleInPath(path, Border);

            StraighteningJagInPath(path, Border);

            MakeHorVert(path);

            StraighteningLadderInPath(path);

            // Removes the points the ladder pass left collinear. The same pass runs again after
            // InflectionPointFix, and HierarchyFix comes last so it works on the cleaned shape.
            StraighteningSegmInPath(path);

            InflectionPointFix(path, startPort, endPort);

            StraighteningSegmInPath(path);

            HierarchyFix(path);
        }

        #endregion

        #region Run support functions

        /// <summary>
        /// True when the intervals [a1, b1] and [a2, b2], given in either order, overlap by a
        /// positive length; [0, 10] and [10, 20] only touch and give false.
        /// </summary>
        private bool Cross(double a1, double b1, double a2, double b2)
        {
            if (a1 > b1)
            {
                double temp = a1;
                a1 = b1;
                b1 = temp;
            }
            if (a2 > b2)
            {
                double temp = a2;
                a2 = b2;
                b2 = temp;
            }
            return Math.Max(a1, a2) < Math.Min(b1, b2);
        }

        /// <summary>
        /// Moves point2 onto point1's horizontal or vertical line, whichever the segment is closer
        /// to: (0, 0) to (100, 3) becomes (100, 0). A segment at exactly 45 degrees is left as it
        /// is.
        /// </summary>
        private Vector2D GetCorrectHorVertEndVector(Vector2D point1, Vector2D point2)
        {
            var ret = new Vector2D(point2.X, point2.Y);
            if (IsHor(point1, point2))
            {
                ret.Y = point1.Y;
            }
            if (IsVert(point1, point2))
            {
                ret.X = point1.X;
            }
            return ret;
        }

        /// <summary>
        /// Aligns the first and last segments to the axes from their port ends, then walks forward,
        /// aligning each following point to the point before it.
        /// </summary>
        private void MakeHorVert(List<Vector2D> path)
        {
            if (path.Count < 2)
            {
                return;
            }

            path[1] = GetCorrectHorVertEndVector(path[0], path[1]);
            path[path.Count - 2] = GetCorrectHorVertEndVector(path[path.Count - 1], path[path.Count - 2]);

            for (int i = 1; i < path.Count - 3; i++)
            {
                path[i + 1] = GetCorrectHorVertEndVector(path[i], path[i + 1]);
            }
        }

        /// <summary>
        /// Recentres the middle segment of a Z-shaped bend. For three segments that turn one way
        /// and then back, the two L corners between p1 and p4 bound a search in FindValidSegm,
        /// which prefers the halfway position. Example: (0, 0), (0, 10), (100, 10), (100, 100) with
        /// Border 20 moves the middle to Y 50; the points move 80 in total, more than Border, so
        /// the change is kept.
        /// </summary>
        private void InflectionPointFix(List<Vector2D> path, ConnectionPortWrapper startPort, ConnectionPortWrapper endPort)
        {
            // When an end is a custom route port, the point next to it is never moved.
            for (int i = startPort.IsCustomRoutePort ? 1 : 0; i < path.Count - 3 - (endPort.IsCustomRoutePort ? 1 : 0); i++)
            {
                Vector2D p1 = path[i];
                Vector2D p2 = path[i + 1];
                Vector2D p3 = path[i + 2];
                Vector2D p4 = path[i + 3];
                if (IsVert(p1, p2) && IsHor(p2, p3) && IsVert(p3, p4) && Math.Sign(p2.Y - p1.Y) == Math.Sign(p4.Y - p3.Y))
                {
                    Vector2D v1 = new Vector2D(p4.X, p1.Y);
                    Vector2D v2 = new Vector2D(p1.X, p4.Y);
                    Tuple<Vector2D, Vector2D> tuple = FindValidSegm(p1, v1, v2, p4, p2, p3);
                    if (tuple != null)
                    {
                        if ((tuple.Item1 - path[i + 1]).Length + (tuple.Item2 - path[i + 2]).Length > Border)
                        {
                            path[i + 1] = tuple.Item1;
                            path[i + 2] = tuple.Item2;
                        }
                    }
                }
                else if (IsHor(p1, p2) && IsVert(p2, p3) && IsHor(p3, p4) && Math.Sign(p2.X - p1.X) == Math.Sign(p4.X - p3.X))
                {
                    Vector2D v1 = new Vector2D(p1.X, p4.Y);
                    Vector2D v2 = new Vector2D(p4.X, p1.Y);
                    Tuple<Vector2D, Vector2D> tuple = FindValidSegm(p1, v1, v2, p4, p2, p3);
                    if (tuple != null)
                    {
                        if ((tuple.Item1 - path[i + 1]).Length + (tuple.Item2 - path[i + 2]).Length > Border)
                        {
                            path[i + 1] = tuple.Item1;
                            path[i + 2] = tuple.Item2;
                        }
                    }
                }
            }

            // A three-point L route whose first segment leaves the start port more than 60 degrees
            // off the port direction (dot product below 0.5) becomes four points with its corner
            // pushed out halfway. Example: start (0, 0) facing 0, corner (0, 100) and end (200,
            // 100) give (0, 0), (100, 0), (100, 100), (200, 100).
            if (!startPort.IsCustomRoutePort && !endPort.IsCustomRoutePort && path.Count == 3)
            {
                Vector2D p1 = path[0];
                Vector2D p2 = path[1];
                Vector2D p3 = path[2];
                Vector2D p4 = p1 + (p3 - p2);
                if (Vector2D.DotProduct((p2 - p1).GetNormalized(), Vector2D.FromPolar(1, GeometryUtilities.ConvertToRadians(startPort.DirectionAngle))) < 0.5)
                {
                    Tuple<Vector2D, Vector2D> tuple = FindValidSegm(p1, p2, p4, p3, p1, p2);
                    if (tuple != null)
                    {
                        path[1] = tuple.Item1;
                        path.Insert(2, tuple.Item2);
                        return;
                    }
                }
                else if (Vector2D.DotProduct((p2 - p3).GetNormalized(), Vector2D.FromPolar(1, GeometryUtilities.ConvertToRadians(endPort.DirectionAngle))) < 0.5)
                {
                    // The same reshaping for the end port, with the corner moved out halfway along
                    // the end's side.
                    Tuple<Vector2D, Vector2D> tuple = FindValidSegm(p1, p4, p2, p3, p2, p3);
                    if (tuple != null)
                    {
                        path[1] = tuple.Item1;
                        path.Insert(2, tuple.Item2);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Compares the new path with every autolayout path already listed, once from their shared
        /// starts and once, stepping by -1, from their shared ends.
        /// </summary>
        private void HierarchyFix(List<Vector2D> path1)
        {
            foreach (List<Vector2D> path2 in autolayoutPathList)
            {
                HierarchyFix2(path1, path2, 0, 0, 1, 1);
                HierarchyFix2(path1, path2, path1.Count - 1, path2.Count - 1, -1, -1);
            }
        }

        /// <summary>
        /// Merges the shared trunk of two routes that begin at the same point. After their common
        /// run of points, if both continue in the same general direction, each route is tried on
        /// the nearer of the two next points first, then on the farther. A route takes the point
        /// and shifts its following point by the same offset when its next segment keeps its
        /// direction and rectangleSet.CanPut accepts the new segments with Border / 2 and the
        /// route's ignore mask. The outer loop then extends the common run.
        /// </summary>
        private void HierarchyFix2(List<Vector2D> path1, List<Vector2D> path2, int start1, int start2, int d1, int d2)
        {
            int border = Border / 2;
            int m1 = path1.Count - 1;
            int m2 = path2.Count - 1;
            int m = Math.Min(m1, m2);
            bool[] ignore1 = ignoreForConnections.ContainsKey(path1) ? ignoreForConnections[path1] : null;
            bool[] ignore2 = ignoreForConnections.ContainsKey(path2) ? ignoreForConnections[path2] : null;
            if (path1[start1] == path2[start2])
            {
                int i = 0;
                while (i < m)
                {
                    int i1 = start1 + i * d1;
                    int i2 = start2 + i * d2;
                    if (!path1[i1].Equals(path2[i2], 1e-9))
                    {
                        return;
                    }
                    while (i < m && path1[i1].Equals(path2[i2], 1e-9))
                    {
                        ++i;
                        i1 += d1;
                        i2 += d2;
                    }

                    // Stopping two points before the shorter path's end keeps i1 + 2 * d1 and i2 +
                    // 2 * d2 inside both lists.
                    if (i >= m - 1)
                    {
                        continue;
                    }

                    int prev1 = i1 - d1;
                    if (Vector2D.DotProduct(path1[i1] - path1[prev1], path2[i2] - path1[prev1]) <= 0)
                    {
                        break;
                    }

                    double l1 = (path1[i1] - path1[prev1]).Length;
                    double l2 = (path2[i2] - path1[prev1]).Length;
                    // Example: from a shared point (0, 0), path1 goes on to (0, 50) and path2 to
                    // (0, 80). Trying (0, 50) leaves path1 unchanged and, if allowed, moves
                    // path2's point up to (0, 50) and its following point up by 30.
                    var v1 = l1 < l2 ? path1[i1] : path2[i2];
                    var v2 = l1 < l2 ? path2[i2] : path1[i1];
                    foreach (Vector2D ve in new[] { v1, v2 })
                    {
                        Vector2D dif1 = ve - path1[i1];
                        Vector2D dif2 = ve - path2[i2];
                        Vector2D path1next = path1[i1 + d1] + dif1;
                        Vector2D path2next = path2[i2 + d2] + dif2;

                        double scalar1 = Vector2D.DotProduct(path1[i1 + d1] - path1[i1 + 2 * d1], path1next - path1[i1 + 2 * d1]);
                        double scalar2 = Vector2D.DotProduct(path2[i2 + d2] - path2[i2 + 2 * d2], path2next - path2[i2 + 2 * d2]);
                        if (scalar1 > 0 && rectangleSet.CanPut(ve, path1next, border, ignore1) && rectangleSet.CanPut(path1next, path1[i1 + d1], border, ignore1))
                        {
                            path1[i1] = ve;
                            path1[i1 + d1] = path1next;
                            if (dif1.Length > 1e-9)
                            {
                                break;
                            }
                        }
                        if (scalar2 > 0 && rectangleSet.CanPut(ve, path2next, border, ignore2) && rectangleSet.CanPut(path2next, path2[i2 + d2], border, ignore2))
                        {
                            path2[i2] = ve;
                            path2[i2 + d2] = path2next;
                            if (dif2.Length > 1e-9)
                            {
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes each inner point that lies on one line with its neighbours, comparing rounded
        /// coordinates. The while loop re-tests the same index after each removal, so a run of
        /// collinear points collapses to one segment.
        /// </summary>
        private static void StraighteningSegmInPath(List<Vector2D> path)
        {
            for (int i = 1; i < path.Count - 1; ++i)
            {
                while (i < path.Count - 1 && GeometryUtilities.PointsOnSameLine(path[i - 1].Round(), path[i].Round(), path[i + 1].Round()))
                {
                    path.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Removes short steps between parallel segments. When v1 to v2 is shorter than 0.7 *
        /// border and parallel to v3 to v4, v2 is dropped and v3 slides onto v1's line: with border
        /// 20, v1 (0, 0), v2 (0, 5), v3 (40, 5), v4 (40, 100) become (0, 0), (40, 0), (40, 100).
        /// Checking starts at index 1, so the first and last points never change.
        /// </summary>
        private static void StraighteningJagInPath(List<Vector2D> path, int border)
        {
            int num = 1;
            while (num < path.Count - 3)
            {
                Vector2D v1 = path[num];
                Vector2D v2 = path[num + 1];
                if ((v2 - v1).Length < (border * 0.7))
                {
                    Vector2D v3 = path[num + 2];
                    Vector2D v4 = path[num + 3];
                    if (MathUtilities.Equal(v1.X, v2.X) && MathUtilities.Equal(v3.X, v4.X))
                    {
                        path[num + 2] = new Vector2D(v3.X, v1.Y);
                        path.RemoveAt(num + 1);
                        // The same index is tested again against the shortened list.
                        continue;
                    }
                    if (MathUtilities.Equal(v1.Y, v2.Y) && MathUtilities.Equal(v3.Y, v4.Y))
                    {
                        path[num + 2] = new Vector2D(v1.X, v3.Y);
                        path.RemoveAt(num + 1);
                        continue;
                    }
                }
                num++;
            }
        }

        /// <summary>
        /// Flattens a two-step staircase, vertical-horizontal-vertical-horizontal with steady
        /// directions or its rotated form, into one corner when rectangleSet.CanPut accepts both
        /// new segments. Example: (0, 0), (0, 10), (20, 10), (20, 30), (50, 30) has its middle
        /// point moved to (0, 30); the points at (0, 10) and (20, 30) then lie on straight runs and
        /// a later StraighteningSegmInPath removes them.
        /// </summary>
        private void StraighteningLadderInPath(List<Vector2D> path)
        {
            for (int i = 0; i < path.Count - 4; ++i)
            {
                Vector2D p1 = path[i];
                Vector2D p2 = path[i + 1];
                Vector2D p3 = path[i + 2];
                Vector2D p4 = path[i + 3];
                Vector2D p5 = path[i + 4];
                if (IsVert(p1, p2) && IsHor(p2, p3) && IsVert(p3, p4) && IsHor(p4, p5) && Math.Sign(p2.Y - p1.Y) == Math.Sign(p4.Y - p3.Y) && Math.Sign(p3.X - p2.X) == Math.Sign(p5.X - p4.X))
                {
                    Vector2D v = new Vector2D(p1.X, p5.Y);
                    if (rectangleSet.CanPut(p2, v) && rectangleSet.CanPut(v, p4))
                    {
                        path[i + 2] = v;
                    }
                }

                if (IsHor(p1, p2) && IsVert(p2, p3) && IsHor(p3, p4) && IsVert(p4, p5) && Math.Sign(p2.X - p1.X) == Math.Sign(p4.X - p3.X) && Math.Sign(p3.Y - p2.Y) == Math.Sign(p5.Y - p4.Y))
                {
                    Vector2D v = new Vector2D(p5.X, p1.Y);
                    if (rectangleSet.CanPut(p2, v) && rectangleSet.CanPut(v, p4))
                    {
                        path[i + 2] = v;
                    }
                }
            }
        }

        /// <summary>
        /// Looks only at the first four points. The first case replaces a diagonal between two
        /// perpendicular segments with a corner: (0, 0), (0, 30), (10, 50), (100, 50) becomes (0,
        /// 0), (0, 50), (100, 50). The second removes a step shorter than border between parallel
        /// segments: with border 20, (0, 0), (0, 30), (10, 30), (10, 80) becomes (0, 0), (0, 80),
        /// (10, 80).
        /// </summary>
        private static void StraighteningAngleInPath(List<Vector2D> path, int border)
        {
            if (path.Count < 4)
            {
                return;
            }
            
            Vector2D v1 = path[0];
            Vector2D v2 = path[1];
            Vector2D v3 = path[2];
            Vector2D v4 = path[3];

            bool f1 = MathUtilities.Equal(v1.X, v2.X, 1) && MathUtilities.Equal(v3.Y, v4.Y, 1);
            bool f2 = MathUtilities.Equal(v1.Y, v2.Y, 1) && MathUtilities.Equal(v3.X, v4.X, 1);

            double a = (v3 - v2).Angle;
            bool t = !MathUtilities.Equal(0, Math.Sin(a)) && !MathUtilities.Equal(0, Math.Cos(a));
            if ((f1 || f2) && t)
            {
                Vector2D v = f1 ? new Vector2D(v2.X, v3.Y) : new Vector2D(v3.X, v2.Y);
                path.RemoveAt(1);
                path[1] = v;
            }
            if (path.Count < 4)
            {
                return;
            }
            v1 = path[0];
            v2 = path[1];
            v3 = path[2];
            v4 = path[3];

            bool h1 = MathUtilities.Equal(v1.X, v2.X) && MathUtilities.Equal(v3.X, v4.X);
            bool h2 = MathUtilities.Equal(v1.Y, v2.Y) && MathUtilities.Equal(v3.Y, v4.Y);

            bool h3 = (v2 - v3).Length < border;
            if ((h1 || h2) && h3)
            {
                Vector2D v = h1 ? new Vector2D(v2.X, v4.Y) : new Vector2D(v4.X, v2.Y);
                path.RemoveAt(1);
                path[1] = v;
            }
        }

        /// <summary>
        /// Separates autolayout routes that run over each other. Each path skips its segments up to
        /// the end of its longest shared start and end runs with any other path, and always skips
        /// its first and last segments. A remaining segment whose bounding rectangle overlaps
        /// another path's segment with width plus height above 5 moves Border / 3 right or down,
        /// and the other segment moves the same amount the opposite way, unless it is that path's
        /// first or last segment. With Border 30 each moves 10, leaving them 20 apart.
        /// </summary>
        private void ImpositionFix()
        {
            foreach (List<Vector2D> path1 in autolayoutPathList)
            {
                int start = 1;
                int end = 1;
                foreach (List<Vector2D> path2 in autolayoutPathList)
                {
                    if (path2 == path1)
                    {
                        continue;
                    }

                    int prefix = 0;
                    while (prefix < path1.Count && prefix < path2.Count && path1[prefix] == path2[prefix])
                    {
                        ++prefix;
                    }

                    int suffix = 0;
                    while (suffix < path1.Count && suffix < path2.Count && path1[path1.Count - 1 - suffix] == path2[path2.Count - 1 - suffix])
                    {
                        ++suffix;
                    }

                    start = Math.Max(start, prefix);
                    end = Math.Max(end, suffix);
                }

                for (int i = start; i < path1.Count - end - 1; ++i)
                {
                    Vector2D v11 = path1[i];
                    Vector2D v12 = path1[i + 1];

                    Rectangle2D r1 = new Rectangle2D(v11, v12 - v11).GetPositiveRectangle();
                    foreach (List<Vector2D> path2 in autolayoutPathList)
                    {
                        if (path2 == path1)
                        {
                            continue;
                        }

                        for (int j = 0; j < path2.Count - 1; j++)
                        {
                            Vector2D v21 = path2[j];
                            Vector2D v22 = path2[j + 1];

                            Rectangle2D r2 = new Rectangle2D(v21, v22 - v21).GetPositiveRectangle();
                            Vector2D v = (r1 & r2).Size;

                            if (v.X + v.Y > 5)
                            {
                                int dx = 0, dy = 0;
                                if (IsHor(v11, v12))
                                {
                                    dy = Border / 3;
                                }
                                else
                                {
                                    dx = Border / 3;
                                }
                                path1[i] = new Vector2D(path1[i].X + dx, path1[i].Y + dy);
                                path1[i + 1] = new Vector2D(path1[i + 1].X + dx, path1[i + 1].Y + dy);
                                if (j != 0 && j != path2.Count - 2)
                                {
                                    path2[j] = new Vector2D(path2[j].X - dx, path2[j].Y - dy);
                                    path2[j + 1] = new Vector2D(path2[j + 1].X - dx, path2[j + 1].Y - dy);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a stepped route directly from custom points, which must alternate between
        /// Horizontal and Vertical. Only points[1] to points[n - 2] shape it: the start port is
        /// joined to points[1]'s line, each corner takes X from one point and Y from the other, and
        /// the end joins points[n - 2]'s line. An Undefined orientation or two equal ones in a row
        /// gives null, so the graph route is used instead.
        /// </summary>
        private List<Vector2D> BuildCustomPath(ConnectionItem item)
        {
            if (item.CustomRoutePointsCount <= 2)
            {
                return null;
            }

            var path = new List<Vector2D>();
            ICustomRoutePoint[] points = item.GetCustomRoute().ToArray();
            int n = points.Length;
            Vector2D? startCross = RayLineCross(item.StartPort, points[1]);
            Vector2D? endCross = RayLineCross(item.EndPort, points[n - 2]);

            if (!startCross.HasValue || !endCross.HasValue)
            {
                return null;
            }

            if (n == 2)
            {
                return null;
            }

            path.Add(item.StartPort.Point);
            path.Add(startCross.Value);

            for (int i = 1; i < n - 2; ++i)
            {
                var curPoint = points[i];
                var nextPoint = points[i + 1];
                if (curPoint.Orientation == CustomRoutePointOrientation.Undefined ||
                    nextPoint.Orientation == CustomRoutePointOrientation.Undefined ||
                    curPoint.Orientation == nextPoint.Orientation)
                {
                    return null;
                }

                // A Horizontal point fixes the Y of its segment, so the corner toward the next,
                // Vertical point is (next X, current Y): (10, 30) Horizontal then (50, 80)
                // Vertical gives (50, 30).
                if (curPoint.Orientation == CustomRoutePointOrientation.Horizontal)
                {
                    path.Add(new Vector2D(nextPoint.Point.X, curPoint.Point.Y));
                }
                else
                {
                    path.Add(new Vector2D(curPoint.Point.X, nextPoint.Point.Y));
                }
            }

            path.Add(endCross.Value);
            path.Add(item.EndPort.Point);
            return path;
        }

        /// <summary>
        /// Where a straight line from the port meets the custom point's segment: a Horizontal point
        /// gives (port X, point Y) and a Vertical one gives (point X, port Y); Undefined gives
        /// null.
        /// </summary>
        private static Vector2D? RayLineCross(ConnectionPortWrapper port, ICustomRoutePoint routePoint)
        {
            var orientationRoutePoint = routePoint.Orientation;
            var portPoint = port.Point;
            var routePont = routePoint.Point;
            Vector2D crossPoint = Vector2D.Empty;
            switch (orientationRoutePoint)
            {
                case CustomRoutePointOrientation.Horizontal:
                    crossPoint = new Vector2D(portPoint.X, routePont.Y);
                    break;
                case CustomRoutePointOrientation.Vertical:
                    crossPoint = new Vector2D(routePont.X, portPoint.Y);
                    break;
                case CustomRoutePointOrientation.Undefined:
                    return null;
            }
            return crossPoint;
        }

        /// <summary>
        /// Walks the parent links from start, adding each vertex's grid coordinate. A step to the
        /// twin vertex is a turn at the same node, so it is skipped to avoid a repeated point. The
        /// edge into each added vertex has its weight lowered by 1, which makes later connections
        /// slightly prefer the same lines.
        /// </summary>
        private void ExtractPath(List<Vector2D> path, int[] parent, int start)
        {
            for (int v = start; v != -1; v = parent[v])
            {
                path.Add(new Vector2D(x[v / 2 % width], y[v / 2 / width]));
                if (parent[v] != -1 && (parent[v] ^ v) == 1)
                {
                    v = parent[v];
                }

                int to = parent[v];
                if (to != -1)
                {
                    --w[to, GetDir(to, v)];
                }
            }
        }

        /// <summary>
        /// Index in go and w of the edge from u to v: 2 for the twin, 1 when v comes after u (right
        /// or down), 0 otherwise.
        /// </summary>
        private static int GetDir(int u, int v)
        {
            if ((u ^ 1) == v)
            {
                return 2;
            }
            return u <= v ? 1 : 0;
        }

        /// <summary>
        /// Records each X and each Y once, with the key of its first source; a value equal to Inf
        /// is not recorded.
        /// </summary>
        private void AddPoint(int px, int py, int key)
        {
            if (px != Inf && !xSet.ContainsKey(px))
            {
                xSet[px] = key;
            }

            if (py != Inf && !ySet.ContainsKey(py))
            {
                ySet[py] = key;
            }
        }

        /// <summary>
        /// Поиска вершины, к какой будет добавлен порт
        /// </summary>
        /// <param name="point">Точка порта</param>
        /// <param name="angle">Угол входа порта</param>
        /// <returns></returns>
        private int GetVertex(Vector2D point, double angle)
        {
            // Takes the column and row nearest to the point, the first one on a tie. It returns
            // the vertical-layer vertex when the angle is within 10 degrees of 90 or 270, and the
            // horizontal-layer vertex otherwise.
            int vx = 0;
            for (int i = 0; i < width; ++i)
            {
                if (Math.Abs(point.X - x[i]) < Math.Abs(point.X - x[vx]))
                {
                    vx = i;
                }
            }
            int vy = 0;
            for (int i = 0; i < height; ++i)
            {
                if (Math.Abs(point.Y - y[i]) < Math.Abs(point.Y - y[vy]))
                {
                    vy = i;
                }
            }

            int v = (vx + vy * width) * 2;
            if (GeometryUtilities.AngleDiffInDegrees(angle, 90) < 10 || GeometryUtilities.AngleDiffInDegrees(angle, 270) < 10)
            {
                v ^= 1;
            }

            return v;
        }

        /// <summary>
        /// Вычисляет, на каком расстоянии от точки выхода из порта проходит граница блока
        /// </summary>
        /// <param name="port">Порт</param>
        /// <param name="border">Расстояние</param>
        /// <returns></returns>
        private static Vector2D PortBorderPoint(ConnectionPortWrapper port, double border)
        {
            // Custom route ports are used as they are. Other ports snap their direction to the
            // nearest of 0, 90, 180 and 270 degrees, measure from the port to the owner's box edge
            // on that side (never below 0) and go border further. Example: a port at (100, 50)
            // facing 10 degrees, on a box with Right 120 and border 20, gives (140, 50). A port
            // without an owner uses a zero-size box at its own point.
            if (port.IsCustomRoutePort)
            {
                return port.Point;
            }
            
            IConnectable owner = port.Port.Owner;
            Rectangle2D box = owner != null ? owner.GetBoundingBox() : new Rectangle2D(port.Point, Vector2D.Empty);

            double length;
            double angle = port.DirectionAngle;
            if (GeometryUtilities.AngleDiffInDegrees(0, angle) <= 45)
            {
                angle = 0;
                length = box.Right - port.Point.X;
            }
            else if (GeometryUtilities.AngleDiffInDegrees(90, angle) <= 45)
            {
                angle = 90;
                length = box.Bottom - port.Point.Y;
            }
            else if (GeometryUtilities.AngleDiffInDegrees(180, angle) <= 45)
            {
                angle = 180;
                length = port.Point.X - box.Left;
            }
            else
            {
                angle = 270;
                length = port.Point.Y - box.Top;
            }
            length = Math.Max(length, 0) + border;

            return port.Point + Vector2D.FromPolar(length, GeometryUtilities.ConvertToRadians(angle));
        }

        /// <summary>
        /// Сравнение точек по epsilon-сравнению
        /// </summary>
        /// <param name="old"></param>
        /// <param name="current"></param>
        /// <returns></returns>
        private static bool IsEq(IEnumerable<Vector2D> old, IList<Vector2D> current)
        {
            // Two nulls are equal and a single null is not; otherwise the lists must have the same
            // length and match point by point within 1e-9.
            if (old == null ^ current == null)
            {
                return false;
            }
            if (old == null && current == null)
            {
                return true;
            }

            int i = 0;
            bool differs = false;
            foreach (Vector2D vector in old)
            {
                if (i >= current.Count || !vector.Equals(current[i], 1e-9))
                {
                    differs = true;
                    break;
                }
                ++i;
            }
            if (i != current.Count)
            {
                differs = true;
            }
            return !differs;
        }

        /// <summary>
        /// Поиск валидного сегмента
        /// </summary>
        /// <param name="v11">Начало первого проходного сегмента</param>
        /// <param name="v12">Конец первого проходного сегмента</param>
        /// <param name="v21">Начало второго проходного сегмента</param>
        /// <param name="v22">Конец второго проходного сегмента</param>
        /// <param name="v01">Начало проверяемого сегмента</param>
        /// <param name="v02">Конец проверяемого сегмента</param>
        /// <returns></returns>
        private Tuple<Vector2D, Vector2D> FindValidSegm(Vector2D v11, Vector2D v12, Vector2D v21, Vector2D v22, Vector2D v01, Vector2D v02)
        {
            // First tries the middle segment halfway between the two boundary segments, with a
            // margin of Border - 1. Otherwise it collects positions t from 0 to 1: both ends,
            // Border in from each end, and just past each obstacle that meets the bounding box of
            // the four points. These are tried from the one nearest 0.5 outward with a margin of
            // Border / 2; null means none fits.
            Vector2D v31 = (v11 + v21) / 2;
            Vector2D v32 = (v12 + v22) / 2;
            if (IsValidSegm(v01, v02, v31, v32, Border - 1))
            {
                return new Tuple<Vector2D, Vector2D>(v31, v32);
            }

            Rectangle2D r1 = Rectangle2D.UnionAll(new[]
            {
                new Rectangle2D(v11, Vector2D.Empty),
                new Rectangle2D(v12, Vector2D.Empty),
                new Rectangle2D(v21, Vector2D.Empty),
                new Rectangle2D(v22, Vector2D.Empty)
            });
            // Border as a fraction of the sweep: Border 20 over a distance of 100 gives 0.2, which
            // adds the positions 0.2 and 0.8.
            double border = Border / (v21 - v11).Length;
            var ts = new List<double> { 0, 1, border, 1 - border };
            foreach (IDrawingElement element in elements)
            {
                Rectangle2D r2 = element.GetBoundingBox();
                Rectangle2D cross = r2 & r1;
                if (cross.Size == Vector2D.Empty)
                {
                    continue;
                }
                // The obstacle's corners projected onto the sweep give its extent in t, and
                // stepping Border beyond that extent on either side gives positions that clear it.
                double t1 = FindT(v11, v21, r2.TopLeft);
                double t2 = FindT(v11, v21, r2.TopRight);
                double t3 = FindT(v11, v21, r2.BottomLeft);
                double t4 = FindT(v11, v21, r2.BottomRight);
                double minT = Math.Min(Math.Min(t1, t2), Math.Min(t3, t4)) - border;
                double maxT = Math.Max(Math.Max(t1, t2), Math.Max(t3, t4)) + border;
                if (minT > 0)
                {
                    ts.Add(minT);
                }
                if (maxT < 1)
                {
                    ts.Add(maxT);
                }
            }

            ts.Sort(delegate(double a, double b) { return Math.Sign(Math.Abs(a - 0.5) - Math.Abs(b - 0.5)); });
            foreach (double t in ts)
            {
                Vector2D v1 = v11 + (v21 - v11) * t;
                Vector2D v2 = v12 + (v22 - v12) * t;
                if (IsValidSegm(v01, v02, v1, v2, Border / 2))
                {
                    return new Tuple<Vector2D, Vector2D>(v1, v2);
                }
            }
            return null;
        }

        /// <summary>
        /// Нахождение пересечения точки и линии и нахождение параметра пересечения
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="c"></param>
        /// <returns></returns>
        private static double FindT(Vector2D a, Vector2D b, Vector2D c)
        {
            // Signed position of c's projection along a to b: 0 at a, 1 at b, negative behind a.
            // For a (0, 0), b (0, 100) and c (30, 25) it is 0.25.
            Vector2D p = c.GetProjection(a, b);
            double t = (p - a).Length / (b - a).Length;
            if (Vector2D.DotProduct(p - a, b - a) < 0)
            {
                t = -t;
            }
            return t;
        }

        /// <summary>
        /// Checks the three segments of a candidate detour against the rectangle set: from v11 to
        /// the new start, across to the new end, and back to v12.
        /// </summary>
        private bool IsValidSegm(Vector2D v11, Vector2D v12, Vector2D v21, Vector2D v22, double rectSizeChange)
        {
            return
                rectangleSet.CanPut(v11, v21, rectSizeChange) &&
                rectangleSet.CanPut(v21, v22, rectSizeChange) &&
                rectangleSet.CanPut(v22, v12, rectSizeChange);
        }

        /// <summary>
        /// Привязка координата с какой-то грануляцией
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private int SnapDouble(double value)
        {
            // Rounds to the nearest multiple of Border / 2, using integer division for the step.
            // With Border 20, 137 becomes 140 and 134 becomes 130, so nearby margin lines share
            // one grid column or row.
            int ie = Border / 2;
            return (int)(Math.Round(value / ie) * ie);
        }

        /// <summary>
        /// A segment counts as horizontal when its angle is closer to the X axis than to the Y
        /// axis; IsVert is the reverse, and a segment at exactly 45 degrees is neither.
        /// </summary>
        private static bool IsHor(Vector2D a, Vector2D b)
        {
            double angle = (b - a).Angle;
            return Math.Abs(Math.Sin(angle)) < Math.Abs(Math.Cos(angle));
        }

        private static bool IsVert(Vector2D a, Vector2D b)
        {
            double angle = (b - a).Angle;
            return Math.Abs(Math.Sin(angle)) > Math.Abs(Math.Cos(angle));
        }

        /// <summary>
        /// A free start end faces the end point, with the angle passed through
        /// GetRectangleAngleInDegrees.
        /// </summary>
        private ConnectionPortWrapper BuildStartPort(Vector2D start, Vector2D end)
        {
            var angle = GeometryUtilities.GetRectangleAngleInDegrees((
                    GeometryUtilities.ConvertToDegrees((end - start).Angle)));
            return BuildStartPort(start, end, angle);
        }

        /// <summary>
        /// A free end faces back toward the start point, with the angle passed through
        /// GetRectangleAngleInDegrees.
        /// </summary>
        private ConnectionPortWrapper BuildEndPort(Vector2D start, Vector2D end)
        {
            var angle = GeometryUtilities.GetRectangleAngleInDegrees((
                    GeometryUtilities.ConvertToDegrees((start - end).Angle)));
            return BuildEndPort(start, end, angle);
        }

        /// <summary>
        /// A master PointPort with no owner, whose point and angle come from lambdas over these
        /// locals. Having no owner, it is measured by PortBorderPoint as a zero-size box.
        /// </summary>
        private ConnectionPortWrapper BuildStartPort(Vector2D start, Vector2D end, double angle)
        {
            Vector2D point = start;
            return new ConnectionPortWrapper
            {
                Port = new PointPort(null, null, () => point, () => angle, null, ConnectionPortType.Master),
                DirectionAngle = angle,
                Point = point
            };
        }

        private ConnectionPortWrapper BuildEndPort(Vector2D start, Vector2D end, double angle)
        {
            Vector2D point = end;
            return new ConnectionPortWrapper
            {
                Port = new PointPort(null, null, () => point, () => angle, null, ConnectionPortType.Master),
                DirectionAngle = angle,
                Point = point
            };
        }

        #endregion
    }

}
