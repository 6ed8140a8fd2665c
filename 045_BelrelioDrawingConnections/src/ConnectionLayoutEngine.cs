/*
 * Routes every connection found under a root drawing element and writes the resulting points back.
 * Stepped routes are searched on a sparse grid made of lines placed Border outside each element
 * box plus lines through port exit points. Each grid node has a horizontal and a vertical vertex;
 * moves cost distance times 50, turns cost 25, and moves into element boxes are cut. Two
 * shortest-path searches, one from each end, meet in the middle. The path is then straightened,
 * bundled with earlier paths, and separated where segments overlap other paths.
 */
using System;
using System.Collections.Generic;
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using System.Linq;

namespace Belrelio.Drawing.Connections
{
  public partial class ConnectionLayoutEngine
  {
    /// <summary>
    /// Marks "no edge" and "unreached". A third of int.MaxValue keeps sums such as d[v]+w, d1+d2,
    /// or Inf plus an element index inside the int range.
    /// </summary>
    const int Inf = int.MaxValue / 3;
    /// <summary>
    /// Clearance in drawing units kept between routes and element boxes; many straightening rules
    /// also use it as their minimum gap.
    /// </summary>
    const int Border = 20;
    /// <summary>
    /// Cost per unit of grid distance; a turn costs 25, so it weighs like half a unit of length.
    /// </summary>
    const int DefaultEdgeWidth = 50;
    const int DefaultEdgeWidth2 = Border * 10;

    readonly List<ConnectionItem> connectionList;
    /// <summary>
    /// Keyed by the List object itself (reference equality), so later passes must edit that same
    /// list for HierarchyFix2 to find its flags.
    /// </summary>
    readonly Dictionary<List<Vector2D>, bool[]> ignoreForConnections;
    /// <summary>
    /// Paths of stepped connections without custom route points, in routing order. HierarchyFix
    /// sees only those routed earlier; ImpositionFix sees all of them.
    /// </summary>
    readonly List<List<Vector2D>> autolayoutPathList;
    List<IDrawingElement> elements;
    List<Rectangle2D> elementBoundBoxes;
    /// <summary>
    /// Start and end wrappers of every stepped connection; they supply the port grid lines and the
    /// custom-route restrictions.
    /// </summary>
    readonly List<ConnectionPortWrapper> ports;
    RectangleSet rectangleSet;
    ConnectionPortWrapper startPort;
    ConnectionPortWrapper endPort;
    int startVertex;
    int endVertex;

    Vector2D realStart;
    Vector2D realEnd;

    /// <summary>
    /// Counts of distinct grid lines; the graph has n = width*height*2 vertices.
    /// </summary>
    int height;
    int width;
    int n;
    /// <summary>
    /// w[v,d] is the cost and go[v,d] the target of move d from vertex v. d=0 moves to the lower
    /// index, d=1 to the higher, and d=2 switches between the horizontal (even) and vertical (odd)
    /// vertex of the same node. -1 means no neighbour.
    /// </summary>
    int[,] w;
    int[,] go;

    /// <summary>
    /// Sorted distinct grid coordinates. xSet and ySet map each coordinate to the kind that first
    /// added it: 0 element border, 1 port exit, 2 custom route point.
    /// </summary>
    readonly List<int> x;
    readonly List<int> y;
    readonly Dictionary<int, int> xSet;
    readonly Dictionary<int, int> ySet;

    /// <summary>
    /// Incremented by each Bfs run, so col and inQueue never need clearing: a slot counts only if
    /// it holds the current stamp.
    /// </summary>
    int bfsCounter;
    int tail;
    int head;
    int[] inQueue;
    /// <summary>
    /// col1/d1/parent1 belong to the search from the start and col2/d2/parent2 to the search from
    /// the end. q is shared, so after BfsRunner it holds only the second run's vertices.
    /// </summary>
    int[] col1;
    int[] col2;
    int[] d1;
    int[] d2;
    int[] parent1;
    int[] parent2;
    int[] q;

    IPortConnectionStrategy portConnectionStrategy;

    public ConnectionLayoutEngine()
    {
      connectionList = new List<ConnectionItem>();
      ignoreForConnections = new Dictionary<List<Vector2D>, bool[]>();
      ports = new List<ConnectionPortWrapper>();
      autolayoutPathList = new List<List<Vector2D>>();
      xSet = new Dictionary<int, int>();
      ySet = new Dictionary<int, int>();
      x = new List<int>();
      y = new List<int>();
    }

    /// <summary>
    /// Runs the whole pipeline in a fixed order: collect connections and obstacles, build and cut
    /// the grid once, route each connection by type, separate overlaps, mark crossings, then write
    /// back. The graph is built only once because ExtractPath lowers the weights of edges each
    /// route uses, and later routes should see those changes.
    /// </summary>
    public void LayoutConnections(ICompositeDrawingElement rootElement, IPortConnectionStrategy portConnectionStrategy)
    {
      this.portConnectionStrategy = portConnectionStrategy;
      Initial(rootElement);
      if (connectionList.Count == 0)
        return;
      BuildXSetYSet();
      BuildGraph();
      AdjustmentGraph();
      foreach (ConnectionItem item in connectionList)
      {
        switch (item.RouteType)
        {
          // Stepped and rounded stepped routes share the same orthogonal routing.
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
        // Reset after routing because FindCrossPoint fills it afterwards.
        item.LoopPoints = new List<Vector2D>();
        if (IsAutolayout(item) && item.CustomRoutePointsCount == 0)
          autolayoutPathList.Add(item.Path);
      }
      // Overlap separation runs first so that loop points are taken from the final segment
      // positions.
      ImpositionFix();
      FindCrossPoint();
      foreach (ConnectionItem item in connectionList)
        item.UpdatePoints();
    }

    /// <summary>
    /// Records every proper crossing between segments of two loopable connections on one of them.
    /// Each segment is written as a*x + b*y + c = 0, and two lines meet where the determinant is
    /// nonzero. A crossing counts only if both line parameters lie strictly between 0 and 1 with a
    /// 1e-9 margin, so meetings at segment ends are not marked.
    /// </summary>
    void FindCrossPoint()
    {
      for (int i = 0; i < connectionList.Count; i++)
      {
        if (!IsLoopable(connectionList[i]))
          continue;
        List<Vector2D> p1 = connectionList[i].Path;
        for (int i1 = 0; i1 < p1.Count - 1; i1++)
        {
          Vector2D v1 = p1[i1];
          Vector2D v2 = p1[i1 + 1];
          double a1 = v1.Y - v2.Y;
          double b1 = v2.X - v1.X;
          double c1 = -(a1 * v1.X + b1 * v1.Y);
          for (int ii = i + 1; ii < connectionList.Count; ii++)
          {
            if (!IsLoopable(connectionList[ii]))
              continue;
            List<Vector2D> p2 = connectionList[ii].Path;
            for (int ii1 = 0; ii1 < p2.Count - 1; ii1++)
            {
              Vector2D vv1 = p2[ii1];
              Vector2D vv2 = p2[ii1 + 1];
              double a2 = vv1.Y - vv2.Y;
              double b2 = vv2.X - vv1.X;
              double c2 = -(a2 * vv1.X + b2 * vv1.Y);
              double d = MathUtilities.Det(a1, b1, a2, b2);
              if (Math.Abs(d) > 0.000000001)
              {
                double dx = -MathUtilities.Det(c1, b1, c2, b2) / d;
                double dy = -MathUtilities.Det(a1, c1, a2, c2) / d;
                Vector2D p0 = new Vector2D(dx, dy);
                double proj1 = GeometryUtilities.GetParamOfPointOnLine(v1, v2, p0);
                double proj2 = GeometryUtilities.GetParamOfPointOnLine(vv1, vv2, p0);
                if (0.000000001 < proj1 && proj1 < 1 - 0.000000001 && 0.000000001 < proj2 && proj2 < 1 - 0.000000001)
                {
                  double a, b;
                  a = (v2 - v1).Angle;
                  b = (vv2 - vv1).Angle;
                  // The point goes to the more horizontal segment, the one with the larger |cos|
                  // of its angle. A horizontal segment of connection i crossing a vertical one of
                  // ii gives it to i; equal slopes give it to ii.
                  if (Math.Abs(Math.Cos(a)) > Math.Abs(Math.Cos(b)))

                    connectionList[i].LoopPoints.Add(p0);
                  else
                    connectionList[ii].LoopPoints.Add(p0);
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Joins the start point, the custom route points in order, and the end point with straight
    /// segments.
    /// </summary>
    public void StraightAlgotithm(ConnectionItem item)
    {
      List<Vector2D> path = new List<Vector2D>();

      path.Add(item.StartPort.Point);
      path.AddRange(item.GetCustomRoute().Select(p => p.Point));
      path.Add(item.EndPort.Point);

      item.Path = path;
    }



    /// <summary>
    /// Produces four points: start, two control points, end. Exactly two custom route points are
    /// used as the controls. Otherwise each control sits half the start-to-end distance out along
    /// its port's direction, e.g. ports 200 apart with start angle 0 put the first control 100 to
    /// the right of the start.
    /// </summary>
    public void CurvedAlgorithm(ConnectionItem item)
    {
      List<Vector2D> path = new List<Vector2D>();
      path.Add(item.StartPort.Point);
      if (item.CustomRoutePointsCount == 2)
        foreach (var p in item.GetCustomRoute())
          path.Add(p.Point);
      else
      {
        double d = (item.EndPort.Point - item.StartPort.Point).Length / 2;
        path.Add(item.StartPort.Point + Vector2D.FromPolar(d, GeometryUtilities.ConvertToRadians(item.StartPort.DirectionAngle)));
        path.Add(item.EndPort.Point + Vector2D.FromPolar(d, GeometryUtilities.ConvertToRadians(item.EndPort.DirectionAngle)));
      }
      path.Add(item.EndPort.Point);
      item.Path = path;
    }

    /// <summary>
    /// BuildBasicPath also stores the two ports in startPort and endPort, which BuildMainPath
    /// reads, so these calls must stay in this order.
    /// </summary>
    public void AutolayoutAlgorithm(ConnectionItem item)
    {
      item.Path = new List<Vector2D> { item.StartPort.Point };
      item.Path.AddRange(BuildBasicPath(item.StartPort, item.EndPort));
      item.Path.Add(item.EndPort.Point);
      BuildMainPath(item);
    }

    /// <summary>
    /// Custom route points are used when BuildCustomPath can turn them into an orthogonal chain;
    /// otherwise the grid route is used.
    /// </summary>
    public void AdvancedAutolayoutAlgorithm(ConnectionItem item)
    {
      var path = BuildCustomPath(item);
      if (path == null)
        AutolayoutAlgorithm(item);
      else
        item.Path = path;
    }

    public bool IsAutolayout(ConnectionItem item)
    {
      return
        item.RouteType == ConnectionRouteType.Stepped ||
        item.RouteType == ConnectionRouteType.RoundedStepped;
    }

    /// <summary>
    /// Straight connections take part in crossing marks, although they are not autolayout routes.
    /// </summary>
    public bool IsLoopable(ConnectionItem item)
    {
      return
        item.RouteType == ConnectionRouteType.Stepped ||
        item.RouteType == ConnectionRouteType.RoundedStepped ||
        item.RouteType == ConnectionRouteType.Straight;
    }

    /// <summary>
    /// Sends one request per connection, in connectionList order, to the strategy together with the
    /// obstacle elements, then replaces only the ends the strategy updated. The loop pairs
    /// requests[i] with connectionList[i], so the strategy must keep the list's order and length.
    /// </summary>
    void PortCorrection()
    {
      List<PortConnectionStrategyRequest> requests = new List<PortConnectionStrategyRequest>();

      foreach (var item in connectionList)
        requests.Add(new PortConnectionStrategyRequest(item.StartPort.Port, item.EndPort.Port));

      portConnectionStrategy.RequestProcessing(requests, elements);
      for (int i = 0; i < connectionList.Count; i++)
      {
        var item = connectionList[i];
        var request = requests[i];

        if (request.IsUpdatedStart())
          item.StartPort = new ConnectionPortWrapper(request.StartPoint);
        if (request.IsUpdatedEnd())
          item.EndPort = new ConnectionPortWrapper(request.EndPoint);
      }
    }

    /// <summary>
    /// Rebuilds the per-call state. Connections come from a full flattening of the tree. Obstacles
    /// come from a flattening that keeps grouped composites whole, with connections dropped. When
    /// no connection is found the obstacle state is not rebuilt, and LayoutConnections returns
    /// right after.
    /// </summary>
    void Initial(ICompositeDrawingElement rootElement)
    {
      connectionList.Clear();
      ports.Clear();
      autolayoutPathList.Clear();
      ignoreForConnections.Clear();
      xSet.Clear();
      ySet.Clear();

      var list = new List<IDrawingElement>();
      var list2 = new List<IDrawingElement>();
      BuildFullElementList(rootElement, list, false);
      BuildFullElementList(rootElement, list2, true);
      foreach (var c in list)
      {
        if (c is not ISupportConnectionLayout connection)
          continue;
        var item = new ConnectionItem(connection);
        connectionList.Add(item);
        InitialPorts(item, connection.StartPort, connection.EndPort, connection.StartPoint, connection.EndPoint);
      }

      if (connectionList.Count > 0)
      {
        elements = list2.Where(element => element is not IConnection).ToList();
        elementBoundBoxes = elements.Select(element => element.GetBoundingBox()).ToList();
        rectangleSet = new RectangleSet(elementBoundBoxes);
        rectangleSet.RebuildData();
        // Port correction reads elements, so it runs after they are set; ports are gathered
        // afterwards so the grid uses the corrected ends.
        PortCorrection();
        foreach (var item in connectionList)
          if (IsAutolayout(item))
          {
            ports.Add(item.StartPort);
            ports.Add(item.EndPort);
          }
      }
    }

    /// <summary>
    /// Collects layout elements depth-first, skipping non-layout elements and those whose ignore
    /// kind is All. A composite is replaced by its children, except that with onlyWhole set a
    /// composite whose group kind is not None is kept as one element.
    /// </summary>
    void BuildFullElementList(
      IDrawingElement element,
      List<IDrawingElement> list,
      bool onlyWhole)
    {
      if (element is not ILayoutElement layoutElement)
        return;
      if (layoutElement.LayoutElementIgnoreKind == LayoutElementIgnoreKind.All)
        return;

      if (layoutElement is ICompositeDrawingElement compositeDrawingElement &&
          (layoutElement.LayoutElementGroupKind == LayoutElementGroupKind.None
           || !onlyWhole))
      {
        foreach (var item in compositeDrawingElement.Elements)
          BuildFullElementList(item, list, onlyWhole);
        return;
      }

      list.Add(element);
    }

    /// <summary>
    /// A port with an owner is resolved to its connector, and the connector's master port is used.
    /// A missing owner, connector or master port falls back to a free point port at the raw end
    /// point, facing the other end.
    /// </summary>
    void InitialPorts(ConnectionItem item, ConnectionPort startPort, ConnectionPort endPort, Vector2D startPoint, Vector2D endPoint)
    {
      Connector firstConnector = startPort is { Owner: not null }
        ? ConnectionHelper.GetConnector(startPort)
        : null;

      Connector secondConnector = endPort is { Owner: not null }
        ? ConnectionHelper.GetConnector(endPort)
        : null;

      if (firstConnector != null && firstConnector.MasterPort != null)
        item.StartPort = new ConnectionPortWrapper(firstConnector);
      else
        item.StartPort = BuildStartPort(startPoint, endPoint);

      if (secondConnector != null && secondConnector.MasterPort != null)
        item.EndPort = new ConnectionPortWrapper(secondConnector);
      else
        item.EndPort = BuildEndPort(startPoint, endPoint);
    }

    /////////////////////////////
    // Layout Алгоритм
    /////////////////////////////

    public IList<Vector2D> BuildBasicPath(
      ConnectionPortWrapper startPort,
      ConnectionPortWrapper endPort)
    {
      // Vertices are chosen first, then both searches run, then the meeting vertex is turned into
      // points.
      FindStartAndEndVertex(startPort, endPort);
      BfsRunner();
      return BuildAnswerPath();
    }

    /// <summary>
    /// Builds the grid lines. Each element adds the lines Border outside its box, and port exit
    /// points add their own lines; both are snapped to multiples of 10. Custom route ports add
    /// their exact rounded points. For example, a box with Left 103 gives x = round(8.3)*10 = 80.
    /// AddPoint keeps the first kind for a coordinate, so an element line stays kind 0 even if a
    /// port lands on it.
    /// </summary>
    void BuildXSetYSet()
    {
      int key = 0;
      // Прямоугольники
      foreach (var element in elements)
      {
        var rect = element.GetBoundingBox();
        int lx, rx, ty, by;

        lx = SnapDouble(rect.Left - Border);
        rx = SnapDouble(rect.Right + Border);
        ty = SnapDouble(rect.Top - Border);
        by = SnapDouble(rect.Bottom + Border);

        AddPoint(lx, ty, key);
        AddPoint(rx, by, key);
      }

      key = 1;

      // Порты входов, выходов
      foreach (var port in ports)
      {
        if (port.IsCustomRoutePort)
          continue;
        var pt = PortBorderPoint(port);
        AddPoint(SnapDouble(pt.X), SnapDouble(pt.Y), key);
      }

      key = 2;

      // Точки поворота линий связи
      foreach (var port in ports)
      {
        if (!port.IsCustomRoutePort)
          continue;

        var pt = PortBorderPoint(port);
        AddPoint((int)Math.Round(pt.X), (int)Math.Round(pt.Y), key);
      }

      width = xSet.Count;
      height = ySet.Count;
      x.Clear();
      y.Clear();
      x.AddRange(xSet.Keys);
      x.Sort();
      y.AddRange(ySet.Keys);
      y.Sort();
    }

    /// <summary>
    /// Creates two vertices per grid node: (i + j*width)*2 for the horizontal one and +1 for the
    /// vertical one. Moves along a layer cost the gap between neighbouring lines times 50, e.g.
    /// lines at 100 and 140 give 2000. A layer switch costs 25. The arrays are reused when they are
    /// already large enough.
    /// </summary>
    void BuildGraph()
    {
      n = width * height * 2;
      int lastColorValue = int.MaxValue / 10;
      if (x.Count > 0 && y.Count > 0)
        lastColorValue = 25;

      if (w == null || w.GetLength(0) < n)
      {
        w = new int[n, 3];
        go = new int[n, 3];
      }

      for (int key = 0; key < n; key++)
      {
        w[key, 0] = Inf;
        w[key, 1] = Inf;
        w[key, 2] = lastColorValue;
        if (key % 2 == 0)
        {
          go[key, 0] = key - 2;
          go[key, 1] = key + 2;
        }
        else
        {
          go[key, 0] = key - 2 * width;
          go[key, 1] = key + 2 * width;
        }

        go[key, 2] = key ^ 1;
      }

      for (int i = 0; i < width; i++)
      {
        for (var j = 0; j < height; j++)
        {
          var id = (i + j * width) * 2;
          if (i > 0)
            w[id, 0] = (x[i] - x[i - 1]) * DefaultEdgeWidth;
          else
            go[id, 0] = -1;
          if (i < width - 1)
            w[id, 1] = (x[i + 1] - x[i]) * DefaultEdgeWidth;
          else
            go[id, 1] = -1;
          if (j > 0)
            w[id + 1, 0] = (y[j] - y[j - 1]) * DefaultEdgeWidth;
          else
            go[id + 1, 0] = -1;
          if (j < height - 1)
            w[id + 1, 1] = (y[j + 1] - y[j]) * DefaultEdgeWidth;
          else
            go[id + 1, 1] = -1;
        }
      }
    }

    /// <summary>
    /// Exit points lie Border outside each owner box. Each is mapped to the nearest grid node, on
    /// the layer that matches the port's direction.
    /// </summary>
    void FindStartAndEndVertex(ConnectionPortWrapper startPort, ConnectionPortWrapper endPort)
    {
      this.startPort = startPort;
      this.endPort = endPort;
      realStart = PortBorderPoint(startPort);
      realEnd = PortBorderPoint(endPort);
      startVertex = GetVertex(realStart, startPort.DirectionAngle);
      endVertex = GetVertex(realEnd, endPort.DirectionAngle);
    }

    /// <summary>
    /// Weight given to a move that two different elements both mark as entering; see the last loop
    /// of AdjustmentGraph.
    /// </summary>
    const int middleBorder = DefaultEdgeWidth2;

    /// <summary>
    /// Cuts the grid around obstacles and custom route points. For each element, lb, rb, tb and bb
    /// are the nearest lines lying more than 10 units outside its box. Each move from those lines
    /// into the box is marked Inf + element index + 1, in the inward direction only, so routes can
    /// leave a box but not enter it.
    /// </summary>
    void AdjustmentGraph()
    {
      for (int i = 0; i < elements.Count; i++)
      {
        var element = elements[i];
        var rect = element.GetBoundingBox();
        var delta = 10;

        int lb = 0;
        while (x[lb + 1] < rect.Left - delta) lb++;

        int rb = width - 1;
        while (x[rb - 1] > rect.Right + delta) rb--;

        int tb = 0;
        while (y[tb + 1] < rect.Top - delta) tb++;

        int bb = height - 1;
        while (y[bb - 1] > rect.Bottom + delta) bb--;

        for (int j = lb + 1; j <= rb - 1; j++)
        {
          w[(j + tb * width) * 2 + 1, 1] = Inf + i + 1;
          w[(j + bb * width) * 2 + 1, 0] = Inf + i + 1;
        }

        for (int j = tb + 1; j <= bb - 1; j++)
        {
          w[(lb + j * width) * 2, 1] = Inf + i + 1;
          w[(rb + j * width) * 2, 0] = Inf + i + 1;
        }
      }

      // At a custom route point, turning is forbidden in both layers. If its line is itself a
      // custom route line, the other layer cannot move straight through that node either.
      foreach (var port in ports)
        if (port.IsCustomRoutePort)
        {
          var point = PortBorderPoint(port);
          int id = GetVertex(point, port.DirectionAngle);
          int xi = id / 2 % width;
          int yj = id / 2 / width;

          w[id ^ 1, 2] = w[id, 2] = Inf;

          // Если на той же прямой, что и другой узел
          if (id % 2 == 0 && xSet[x[xi]] == 2 || id % 2 == 1 && ySet[y[yj]] == 2)
            w[id ^ 1, 1] = w[id ^ 1, 0] = Inf;
        }

      // On every x line from a custom route point, vertical vertices cannot turn to horizontal; on
      // every such y line, horizontal vertices cannot turn to vertical.
      for (int i = 0; i < width; i++)
      {
        if (xSet[x[i]] != 2)
          continue;
        for (int j = 0; j < height; j++)
        {
          int id = (i + j * width) * 2;
          w[id ^ 1, 2] = Inf;
        }
      }

      for (int i = 0; i < height; i++)
      {
        if (ySet[y[i]] != 2)
          continue;
        for (int j = 0; j < width; j++)
        {
          int id = (j + i * width) * 2 + 1;
          w[id ^ 1, 2] = Inf;
        }
      }

      // Resolves the marks. A move whose reverse was marked by a different element gets weight 200
      // both ways instead of being cut. Every other mark is clamped back to Inf, which Bfs treats
      // as no edge, so marks from a single element stay cut.
      for (int i = 0; i < n; i++)
        for (int d = 0; d <= 1; d++)
        {
          int j = go[i, d];
          if (j != -1 && w[i, d] > Inf && w[j, 1 - d] > Inf && w[i, d] != w[j, 1 - d])
            w[j, 1 - d] = w[i, d] = middleBorder;

          // Корректируем время слегка
          if (w[i, d] > Inf)
            w[i, d] = Inf;
        }
    }

    /// <summary>
    /// Sizes the work arrays to n, and the queue to 5n, and keeps them between calls. It then
    /// searches from the start vertex and from the end vertex, so each vertex gets a distance from
    /// both ends.
    /// </summary>
    void BfsRunner()
    {
      if (parent1 == null || parent1.Length < n)
        parent1 = new int[n];
      if (parent2 == null || parent2.Length < n)
        parent2 = new int[n];
      if (d1 == null || d1.Length < n)
        d1 = new int[n];
      if (d2 == null || d2.Length < n)
        d2 = new int[n];
      if (inQueue == null || inQueue.Length < n)
      {
        inQueue = new int[n];
        col1 = new int[n];
        col2 = new int[n];
      }
      int m = n * 5;
      if (q == null || q.Length < m)
      {
        q = new int[m];
      }

      Bfs(parent1, d1, col1, startVertex, endVertex);
      Bfs(parent2, d2, col2, endVertex, startVertex);
    }

    /// <summary>
    /// Queue-based shortest-path search in which a vertex can be queued again when its distance
    /// improves. A vertex with an old stamp counts as unreached, so its stale distance is
    /// overwritten. Missing moves and moves of weight Inf are skipped.
    /// </summary>
    void Bfs(int[] parent, int[] d, int[] col, int start, int end)
    {
      bfsCounter++;
      tail = 0;
      head = 1;
      q[0] = start;
      d[start] = 0;
      d[end] = Inf;
      col[start] = bfsCounter;
      inQueue[start] = bfsCounter;
      parent[start] = -1;
      while (tail != head)
      {

        int v = q[tail++];

        // Once the dequeued vertex is farther than the best known distance to the target, nothing
        // left can improve it.
        if (d[v] > d[end])
          return;

        // Clearing the queue mark lets the vertex be queued again if a shorter distance reaches it
        // later.
        inQueue[v] = 0;
        for (int di = 0; di < 3; di++)
        {
          int to = go[v, di];
          if (to == -1 || w[v, di] == Inf)
            continue;
          if (d[to] > d[v] + w[v, di] || col[to] != bfsCounter)
          {
            d[to] = d[v] + w[v, di];
            parent[to] = v;
            if (inQueue[to] != bfsCounter)
            {
              q[head++] = to;
              col[to] = inQueue[to] = bfsCounter;
            }
          }
        }
      }
    }

    /// <summary>
    /// Among the vertices the end-side search touched, which are still in q, picks the one reached
    /// by both searches with the smallest d1+d2. If there is none, a fixed fallback shape is used.
    /// </summary>
    List<Vector2D> BuildAnswerPath()
    {
      int currentMeet = -1;

      int minLength = Inf;
      for (int i = 0; i < head; i++)
      {
        if (d1[q[i]] + d2[q[i]] < minLength && col1[q[i]] == bfsCounter - 1 && col2[q[i]] == bfsCounter)
        {
          currentMeet = q[i];
          minLength = d1[q[i]] + d2[q[i]];
        }
      }

      if (currentMeet == -1)
        return BuildSimpleAnswerPath();

      // parent1 walks from the meeting vertex to the start, so that part is reversed before
      // parent2 appends the walk from the meeting vertex to the end; the meeting point appears
      // twice.
      var path = new List<Vector2D>();
      ExtractPath(path, parent1, currentMeet);
      path.Reverse();
      ExtractPath(path, parent2, currentMeet);
      // Дубликат последней точки для коррекции первого сегмента

      if (currentMeet != -1)
        path.Insert(0, path[0]);
      // The first and last grid points are duplicated and the exit points added outside them; the
      // caller then adds the port points themselves.
      path.Insert(0, PortBorderPoint(startPort));
      if (currentMeet != -1)
        path.Add(path.Last());
      path.Add(PortBorderPoint(endPort));

      return path;
    }

    /// <summary>
    /// Fallback without a grid route, built from port point FS, start exit SS, end exit FE and end
    /// point SE. Two horizontal ends meet at a vertical crossing halfway between the ports, e.g.
    /// start (0,0) facing right and end (200,100) give (100,0) and (100,100). Two vertical ends use
    /// a horizontal crossing, and mixed ends use one corner.
    /// </summary>
    List<Vector2D> BuildSimpleAnswerPath()
    {
      Vector2D FS = startPort.Point;
      Vector2D SS = PortBorderPoint(startPort);
      Vector2D FE = PortBorderPoint(endPort);
      Vector2D SE = endPort.Point;

      if (IsHor(FS, SS) && IsHor(FE, SE))
      {
        double mx = (FS.X + SE.X) / 2;
        SS.X = FE.X = mx;
        return new List<Vector2D> { SS, FE };
      }
      if (IsVert(FS, SS) && IsVert(FE, SE))
      {
        double my = (FS.Y + SE.Y) / 2;
        SS.Y = FE.Y = my;
        return new List<Vector2D> { SS, FE };
      }
      if (IsVert(FS, SS) && IsHor(FE, SE))
        return new List<Vector2D> { new Vector2D(FS.X, SE.Y) };
      if (IsHor(FS, SS) && IsVert(FE, SE))
        return new List<Vector2D> { new Vector2D(SE.X, FS.Y) };

      return new List<Vector2D> { SS, FE };
    }

    /// <summary>
    /// Straightens the grid route in place. The angle and jog rules only look at the start of the
    /// list, so the path is reversed to treat its end and reversed back to treat its start. Later
    /// steps snap segments to the axes, collapse staircases, drop collinear points, move crossbars,
    /// and finally align the path with earlier ones.
    /// </summary>
    void BuildMainPath(ConnectionItem item)
    {
      var path = item.Path;

      var exceptRects = new List<Rectangle2D>();
      if (startPort.Port.Owner != null)
        exceptRects.Add(startPort.Port.Owner.GetBoundingBox());
      if (endPort.Port.Owner != null)
        exceptRects.Add(endPort.Port.Owner.GetBoundingBox());
      // The ignore flags are stored under this path list, and HierarchyFix2 reads them back for
      // both paths it aligns.
      rectangleSet.SetToIgnore(path, exceptRects.ToArray());
      ignoreForConnections[path] = item.Ignore = rectangleSet.GetIgnore();

      StraighteningSegmInPath(path);
      path.Reverse();
      StraighteningAngleInPath(path);
      StraighteningJagInPath(path);
      path.Reverse();
      StraighteningAngleInPath(path);
      StraighteningJagInPath(path);

      MakeHorVert(path);

      StraighteningLadderInPath(path);

      StraighteningSegmInPath(path);

      InflectionPointFix(path, startPort, endPort);
      StraighteningSegmInPath(path);

      HierarchyFix(path);
    }

    /// <summary>
    /// True when the ranges a1..b1 and a2..b2 overlap with positive length after each pair is
    /// ordered; ranges that only touch give false.
    /// </summary>
    bool Cross(double a1, double b1, double a2, double b2)
    {
      if (a1 > b1)
      {
        var tmp = a1;
        a1 = b1;
        b1 = tmp;
      }
      if (a2 > b2)
      {
        var tmp = a2;
        a2 = b2;
        b2 = tmp;
      }
      return Math.Max(a1, a2) < Math.Min(b1, b2);
    }

    /// <summary>
    /// Moves b so that a-b becomes exactly horizontal or vertical along its dominant axis; a 45
    /// degree segment is left as it is.
    /// </summary>
    Vector2D GetCorrectHorVertEndVector(Vector2D a, Vector2D b)
    {
      var newB = new Vector2D(b.X, b.Y);
      if (IsHor(a, b))
        newB.Y = a.Y;
      if (IsVert(a, b))
        newB.X = a.X;
      return newB;
    }

    /// <summary>
    /// Snaps the first and last segments against the port ends, then walks forward snapping each
    /// following point to its predecessor.
    /// </summary>
    void MakeHorVert(List<Vector2D> path)
    {
      if (path.Count < 2)
        return;

      path[1] = GetCorrectHorVertEndVector(path[0], path[1]);
      path[path.Count - 2] = GetCorrectHorVertEndVector(path[path.Count - 1], path[path.Count - 2]);

      for (int i = 1; i < path.Count - 3; i++)
        path[i + 1] = GetCorrectHorVertEndVector(path[i], path[i + 1]);
    }

    /// <summary>
    /// Looks at windows of four points that form a step: a leg, a crossbar, and a leg going the
    /// same way. FindValidSegm is asked for a crossbar position between the two end levels. The
    /// first or last window is skipped when that end is a custom route port, so those corners stay
    /// fixed.
    /// </summary>
    void InflectionPointFix(List<Vector2D> path, ConnectionPortWrapper startPort,
      ConnectionPortWrapper endPort)
    {
      int iterator = startPort.IsCustomRoutePort ? 1 : 0;
      while (iterator < path.Count - 3 - (endPort.IsCustomRoutePort ? 1 : 0))
      {
        var A1 = path[iterator];
        var A2 = path[iterator + 1];
        var B1 = path[iterator + 2];
        var B2 = path[iterator + 3];

        if (IsVert(A1, A2) && IsHor(A2, B1) && IsVert(B1, B2) && Math.Sign(A2.Y - A1.Y) == Math.Sign(B2.Y - B1.Y))
        {
          var projectionA = new Vector2D(B2.X, A1.Y);
          var projectionB = new Vector2D(A1.X, B2.Y);
          var pair = FindValidSegm(A1, projectionA, projectionB, B2, A2, B1);

          if (pair != null)
          {
            var diff = pair.Item1 - path[iterator + 1];
            var totalLength = diff.Length +
              (pair.Item2 - path[iterator + 2]).Length;

            // Moves totalling Border or less are dropped, e.g. two corners moving 8 each total 16
            // and leave the path unchanged.
            if (totalLength > Border)
            {
              path[iterator + 1] = pair.Item1;
              path[iterator + 2] = pair.Item2;
            }
          }
        }

        if (IsHor(A1, A2) && IsVert(A2, B1) && IsHor(B1, B2) && Math.Sign(A2.X - A1.X) == Math.Sign(B2.X - B1.X))
        {
          var projectionA = new Vector2D(A1.X, B2.Y);
          var projectionB = new Vector2D(B2.X, A1.Y);
          var pair = FindValidSegm(A1, projectionA, projectionB, B2, A2, B1);
          if (pair != null)
          {
            var diff = pair.Item1 - path[iterator + 1];
            var totalLength = diff.Length +
              (pair.Item2 - path[iterator + 2]).Length;

            if (totalLength > Border)
            {
              path[iterator + 1] = pair.Item1;
              path[iterator + 2] = pair.Item2;
            }
          }
        }

        iterator++;
      }

      if (startPort.IsCustomRoutePort || endPort.IsCustomRoutePort)
        return;

      // With neither end a custom route port, a single-corner path is checked. If its first leg
      // leaves more than 60 degrees off the start direction (dot product below 0.5), it becomes a
      // two-corner step; the end is checked only when the start passes. FE is the opposite corner
      // of the rectangle spanned by the L.
      if (path.Count == 3)
      {
        Vector2D FS = path[0];
        Vector2D SS = path[1];
        Vector2D SE = path[2];
        Vector2D FE = FS + (SE - SS);
        if ((SS - FS).GetNormalized() * Vector2D.FromPolar(1, GeometryUtilities.ConvertToRadians(startPort.DirectionAngle)) < 0.5)
        {
          var option = FindValidSegm(FS, SS, FE, SE, FS, SS);
          if (option != null)
          {
            path[1] = option.Item1;
            path.Insert(2, option.Item2);
          }
        }
        else if ((SS - SE).GetNormalized() * Vector2D.FromPolar(1, GeometryUtilities.ConvertToRadians(endPort.DirectionAngle)) < 0.5)
        {
          var option = FindValidSegm(FS, FE, SS, SE, SS, SE);
          if (option != null)
          {
            path[1] = option.Item1;
            path.Insert(2, option.Item2);
          }
        }
      }
    }

    /// <summary>
    /// Aligns the new path with each earlier stepped path, once from a shared start and once,
    /// walking backward, from a shared end.
    /// </summary>
    void HierarchyFix(List<Vector2D> path1)
    {
      foreach (var path2 in autolayoutPathList)
      {
        HierarchyFix2(path1, path2, 0, 0, 1, 1);
        HierarchyFix2(path1, path2, path1.Count - 1, path2.Count - 1, -1, -1);
      }
    }

    /// <summary>
    /// When two paths start or end at the same point, this extends the run of points they share. If
    /// both next segments leave in the same general direction (positive dot product), one path's
    /// next point is moved onto the other's, nearer point tried first. The point after it shifts by
    /// the same offset so that segment keeps its direction. A move needs the rectangle set to
    /// accept both new segments with margin 10, using that path's ignore flags.
    /// </summary>
    void HierarchyFix2(List<Vector2D> path1, List<Vector2D> path2,
      int start1, int start2, int d1, int d2)
    {
      int m = path1.Count - 1;
      int n = path2.Count - 1;
      var len = Math.Min(m, n);
      bool[] ignore1 = ignoreForConnections.ContainsKey(path1) ? ignoreForConnections[path1] : null;
      bool[] ignore2 = ignoreForConnections.ContainsKey(path2) ? ignoreForConnections[path2] : null;

      if (path1[start1] != path2[start2])
        return;
      // Как то связаны на входе
      int i = 0;
      while (i < len)
      {
        int i1 = start1 + i * d1;
        int i2 = start2 + i * d2;

        if (!path1[i1].Equals(path2[i2], 0.000000001))
          return;

        // Холостой ход
        while (i < len && path1[i1].Equals(path2[i2], 0.000000001))
        {
          ++i;
          i1 += d1;
          i2 += d2;
        }
        // В крайней точке быть не может
        // и там не будет работать
        if (i >= len - 1)
          break;

        // vec is the last shared point; stopping before len-1 keeps i1+2*d1 inside both paths.
        // Example: shared (0,0) with next points (40,0) and (60,0) gives t>0 and a=(40,0). The
        // second path's (60,0) moves to (40,0), and its following point shifts by (-20,0).
        var vec = path1[i1 - d1];
        var t = (path1[i1] - vec) * (path2[i2] - vec);
        // Направлены в разные стороны
        if (t <= 0)
          break;
        // Теперь надо найти точку, до которой есть связь, а дальше нет
        Vector2D a, b;
        double len1 = (path1[i1] - vec).Length;
        double len2 = (path2[i2] - vec).Length;
        a = len1 < len2 ? path1[i1] : path2[i2];
        b = len1 < len2 ? path2[i2] : path1[i1];

        var points = new[] { a, b };
        foreach (var point in points)
        {
          var diff1 = point - path1[i1];
          var diff2 = point - path2[i2];
          var pp1 = path1[i1 + d1] + diff1;
          var pp2 = path2[i2 + d2] + diff2;

          // A positive projection means the shifted point stays on the same side of the point
          // after it, so the following segment is not reversed.
          var proj1 = (path1[i1 + d1] - path1[i1 + 2 * d1]) *
            (pp1 - path1[i1 + 2 * d1]);
          var proj2 = (path2[i2 + d2] - path2[i2 + 2 * d2]) *
            (pp2 - path2[i2 + 2 * d2]);
          const double border = 10;

          if (proj1 > 0 &&
                rectangleSet.CanPut(point, pp1, border, ignore1) &&
                rectangleSet.CanPut(pp1, path1[i1 + d1], border, ignore1))
          {
            path1[i1] = point;
            path1[i1 + d1] = pp1;
            // A zero move, where the point was already this path's own, does not end the search,
            // so the other path still gets its turn with the same point.
            if (diff1.Length > 0.000000001)
              break;
          }

          if (proj2 > 0 &&
            rectangleSet.CanPut(point, pp2, border, ignore2) &&
            rectangleSet.CanPut(pp2, path2[i2 + d2], border, ignore2))
          {
            path2[i2] = point;
            path2[i2 + d2] = pp2;
            if (diff2.Length > 0.000000001)
              break;
          }
        }
      }
    }

    /// <summary>
    /// Removes each middle point that is collinear with its neighbours after rounding, e.g.
    /// (0,0),(10,0),(20,0) loses (10,0). The index stays put so that runs of such points are
    /// caught.
    /// </summary>
    static void StraighteningSegmInPath(List<Vector2D> path)
    {
      for (int i = 1; i < path.Count - 1; i++)
        while (i < path.Count - 1 &&
            GeometryUtilities.PointsOnSameLine(
            path[i - 1].Round(),
            path[i].Round(),
            path[i + 1].Round()))
          path.RemoveAt(i);
    }

    /// <summary>
    /// Flattens short jogs. When a segment shorter than 14 (Border-6) is parallel to the segment
    /// two ahead, the crossbar moves to the short segment's start and the short segment's end is
    /// removed. Example: (0,0),(0,10),(50,10),(50,100) becomes (0,0),(50,0),(50,100). The scan
    /// starts at the second point, so the segment leaving path[0] is never the short one.
    /// </summary>
    static void StraighteningJagInPath(List<Vector2D> path)
    {
      const double length = Border - 6;
      int i = 1;
      while (i < path.Count - 3)
      {
        var A1 = path[i];
        var A2 = path[i + 1];
        var len = (A2 - A1).Length;
        if (len >= length)
        {
          i++;
          continue;
        }
        var B1 = path[i + 2];
        var B2 = path[i + 3];
        if (MathUtilities.Equal(A1.X, A2.X) && MathUtilities.Equal(B1.X, B2.X))
        {
          path[i + 2] = new Vector2D(B1.X, A1.Y);
          path.RemoveAt(i + 1);
          continue;
        }
        if (MathUtilities.Equal(A1.Y, A2.Y) && MathUtilities.Equal(B1.Y, B2.Y))
        {
          path[i + 2] = new Vector2D(A1.X, B1.Y);
          path.RemoveAt(i + 1);
          continue;
        }
        i++;
      }
    }

    /// <summary>
    /// Collapses a two-step staircase, four alternating segments turning consistently, into one
    /// step. The middle corner moves to (A1.X, BA.Y) or (BA.X, A1.Y) when the rectangle set accepts
    /// both new segments. Example: (0,0),(0,10),(30,10),(30,40),(60,40) gets (0,40) as its middle
    /// point, and StraighteningSegmInPath later drops the collinear points.
    /// </summary>
    void StraighteningLadderInPath(List<Vector2D> path)
    {
      for (int i = 0; i < path.Count - 4; i++)
      {
        var A1 = path[i];
        var A2 = path[i + 1];
        var B1 = path[i + 2];
        var B2 = path[i + 3];
        var BA = path[i + 4];
        if (IsVert(A1, A2) && IsHor(A2, B1) && IsVert(B1, B2) && IsHor(B2, BA) &&
           Math.Sign(A2.Y - A1.Y) == Math.Sign(B2.Y - B1.Y) &&
           Math.Sign(B1.X - A2.X) == Math.Sign(BA.X - B2.X))
        {
          Vector2D projection = new Vector2D(A1.X, BA.Y);
          if (rectangleSet.CanPut(A2, projection))
            if (rectangleSet.CanPut(projection, B2))
              path[i + 2] = projection;
        }

        if (IsHor(A1, A2) && IsVert(A2, B1) && IsHor(B1, B2) && IsVert(B2, BA) &&
           Math.Sign(A2.X - A1.X) == Math.Sign(B2.X - B1.X) &&
           Math.Sign(B1.Y - A2.Y) == Math.Sign(BA.Y - B2.Y))
        {
          Vector2D projection2 = new Vector2D(BA.X, A1.Y);
          if (rectangleSet.CanPut(A2, projection2))
            if (rectangleSet.CanPut(projection2, B2))
              path[i + 2] = projection2;
        }
      }
    }

    /// <summary>
    /// Works only on the first four points. If the outer segments are axis-aligned and
    /// perpendicular within 1 unit but the middle one is diagonal, the middle becomes a corner. If
    /// the outer segments are parallel and linked by less than Border, the jog becomes a corner at
    /// the first leg's line and the last point's level. Example: (0,0),(0,50),(10,50),(10,120)
    /// becomes (0,0),(0,120),(10,120).
    /// </summary>
    static void StraighteningAngleInPath(List<Vector2D> path)
    {
      if (path.Count < 4)
        return;
      var A1 = path[0];
      var A2 = path[1];
      var B1 = path[2];
      var B2 = path[3];

      // Горизонтально-вертикальная линия
      bool HorVert = MathUtilities.Equal(A1.X, A2.X, 1) &&
        MathUtilities.Equal(B1.Y, B2.Y, 1);

      // Вертикально-горизонтальная линия
      bool VertHor = MathUtilities.Equal(A1.Y, A2.Y, 1) &&
        MathUtilities.Equal(B1.X, B2.X, 1);

      double angle = (B1 - A2).Angle;
      bool A1A2BequalB1B2 = !MathUtilities.Equal(0, Math.Sin(angle)) &&
        !MathUtilities.Equal(0, Math.Cos(angle));

      if (HorVert || VertHor)
      {
        if (A1A2BequalB1B2)
        {
          Vector2D mid = HorVert ? new Vector2D(A2.X, B1.Y) : new Vector2D(B1.X, A2.Y);
          // Выпиливание лишней точки
          path.RemoveAt(1);
          path[1] = mid;
        }
      }
      if (path.Count < 4)
        return;
      A1 = path[0];
      A2 = path[1];
      B1 = path[2];
      B2 = path[3];
      bool vert = MathUtilities.Equal(A1.X, A2.X) && MathUtilities.Equal(B1.X, B2.X);
      bool hor = MathUtilities.Equal(A1.Y, A2.Y) && MathUtilities.Equal(B1.Y, B2.Y);
      bool offset = (A2 - B1).Length < Border;
      if (vert && offset || hor && offset)
      {
        Vector2D mid = vert ? new Vector2D(A2.X, B2.Y) : new Vector2D(B2.X, A2.Y);
        // Выпиливание лишней точки
        path.RemoveAt(1);
        path[1] = mid;
      }
    }

    /// <summary>
    /// Separates segments of different stepped paths that lie on top of each other. Segments within
    /// the longest prefix or suffix that path1 shares with any other path are left alone. Two
    /// segments overlap when the box of their intersection has width plus height above 5; a
    /// perpendicular crossing has a zero-size box and is ignored.
    /// </summary>
    void ImpositionFix()
    {
      foreach (var path1 in autolayoutPathList)
      {
        var lcp = 1;
        var lcs = 1;
        foreach (var path2 in autolayoutPathList)
        {
          if (path2 == path1)
            continue;
          var p1 = 0;
          var p2 = 0;
          while (p1 < path1.Count && p1 < path2.Count && path1[p1] == path2[p1])
            ++p1;
          while (p2 < path1.Count && p2 < path2.Count &&
            path1[path1.Count - 1 - p2] == path2[path2.Count - 1 - p2])
            ++p2;
          lcp = Math.Max(lcp, p1);
          lcs = Math.Max(lcs, p2);
        }

        var start = lcp;
        var finish = path1.Count - 1 - lcs;
        for (int i = start; i < finish; i++)
        {
          var p1 = path1[i];
          var p2 = path1[i + 1];
          var rect1 = new Rectangle2D(p1, p2 - p1).GetPositiveRectangle();

          foreach (var path2 in autolayoutPathList)
          {
            if (path1 == path2)
              continue;
            for (int j = 0; j < path2.Count - 1; j++)
            {
              var q1 = path2[j];
              var q2 = path2[j + 1];
              var rect2 = new Rectangle2D(q1, q2 - q1).GetPositiveRectangle();

              var cross = (rect1 & rect2).Size;
              if (cross.X + cross.Y > 5)
              {
                // The path1 segment moves 6 units across its direction and the other segment 6 the
                // opposite way. The other path's first and last segments stay put, so they remain
                // attached to their ports. Two horizontal segments on y=100 end up at 106 and 94.
                int dx = 0;
                int dy = 0;

                if (IsHor(p1, p2))
                  dy = 6;
                else
                  dx = 6;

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
    /// Turns custom route points into an orthogonal chain. Consecutive points must alternate
    /// between Horizontal and Vertical, and each pair gives the corner where their lines meet, e.g.
    /// Horizontal (50,80) then Vertical (120,200) give (120,80). The ports are joined by projecting
    /// them onto the lines of the second and second-to-last route points. Two or fewer points, or
    /// any Undefined or repeated orientation, return null.
    /// </summary>
    List<Vector2D> BuildCustomPath(ConnectionItem item)
    {
      var autolayout = new List<Vector2D>();
      if (item.CustomRoutePointsCount <= 2)
        return null;

      var points = item.GetCustomRoute().ToArray();
      int count = points.Length;
      var rayPoint = RayLineCross(item.StartPort, points[1]);
      var sideEndPoint = RayLineCross(item.EndPort, points[count - 2]);
      if (!rayPoint.HasValue || !sideEndPoint.HasValue)
        return null;

      if (count == 2)
        return null;

      autolayout.Add(item.StartPort.Point);
      autolayout.Add(rayPoint.Value);

      for (int i = 1; i < count - 2; i++)
      {
        var routePoint = points[i];
        var nextRoutePoint = points[i + 1];
        if (routePoint.Orientation == CustomRoutePointOrientation.Undefined ||
            nextRoutePoint.Orientation == CustomRoutePointOrientation.Undefined ||
            routePoint.Orientation == nextRoutePoint.Orientation)
          return null;

        if (routePoint.Orientation == CustomRoutePointOrientation.Horizontal)
          autolayout.Add(new Vector2D(nextRoutePoint.Point.X, routePoint.Point.Y));
        else
          autolayout.Add(new Vector2D(routePoint.Point.X, nextRoutePoint.Point.Y));
      }
      autolayout.Add(sideEndPoint.Value);
      autolayout.Add(item.EndPort.Point);

      return autolayout;
    }

    /// <summary>
    /// Horizontal keeps the port's X and takes the route point's Y; Vertical takes the route
    /// point's X and the port's Y; Undefined gives null.
    /// </summary>
    static Vector2D? RayLineCross(ConnectionPortWrapper port, ICustomRoutePoint routePoint)
    {
      var rayOrientation = routePoint.Orientation;
      var portPoint = port.Point;
      var routePointPoint = routePoint.Point;
      var projection = Vector2D.Empty;
      switch (rayOrientation)
      {
        case CustomRoutePointOrientation.Horizontal:
          projection = new Vector2D(portPoint.X, routePointPoint.Y);
          break;
        case CustomRoutePointOrientation.Vertical:
          projection = new Vector2D(routePointPoint.X, portPoint.Y);
          break;
        case CustomRoutePointOrientation.Undefined:
          return null;
      }

      return projection;
    }

    /// <summary>
    /// Walks the parent chain from start, adding each node's grid coordinates. A layer switch,
    /// where the parent differs only in bit 0, stays on the same node, so it is stepped over to
    /// avoid adding that node twice. Each used edge's weight drops by 1, so later routes slightly
    /// prefer edges already taken and parallel connections tend to bundle.
    /// </summary>
    void ExtractPath(List<Vector2D> path, int[] parent, int start)
    {
      int ver = start;
      while (ver != -1)
      {
        path.Add(new Vector2D(x[ver / 2 % width], y[ver / 2 / width]));
        if (parent[ver] != -1 && (parent[ver] ^ ver) == 1)
        {
          ver = parent[ver];
        }

        int prev = parent[ver];
        if (prev != -1)
        {
          w[prev, GetDir(prev, ver)]--;
        }
        ver = parent[ver];
      }
    }

    /// <summary>
    /// Inverse of go: 2 for the layer switch, 1 for a move to a higher index, 0 otherwise.
    /// </summary>
    static int GetDir(int u, int v)
    {
      if ((u ^ 1) == v)
        return 2;
      return u <= v ? 1 : 0;
    }

    /// <summary>
    /// A coordinate keeps the kind of whoever added it first, and Inf is never added.
    /// </summary>
    void AddPoint(int px, int py, int key)
    {
      if (px != Inf && !xSet.ContainsKey(px))
        xSet[px] = key;
      if (py != Inf && !ySet.ContainsKey(py))
        ySet[py] = key;
    }

    /// <summary>
    /// Chooses the nearest x and y lines, with ties keeping the lower index, and the horizontal
    /// vertex. A direction within 10 degrees of 90 or 270, e.g. 85, selects the vertical vertex
    /// instead.
    /// </summary>
    int GetVertex(Vector2D point, double angle)
    {
      // Выбираем точку из подходящих

      // Ищем ближайший икс
      int bestX = 0;
      for (int i = 0; i < width; i++)
        if (Math.Abs(point.X - x[i]) < Math.Abs(point.X - x[bestX]))
          bestX = i;
      // Ищем ближайший игрек
      int bestY = 0;
      for (int j = 0; j < height; j++)
        if (Math.Abs(point.Y - y[j]) < Math.Abs(point.Y - y[bestY]))
          bestY = j;
      int result = (bestX + bestY * width) * 2;

      if (GeometryUtilities.AngleDiffInDegrees(angle, 90) < 10 ||
          GeometryUtilities.AngleDiffInDegrees(angle, 270) < 10)
        result ^= 1;
      return result;
    }

    /// <summary>
    /// The direction is snapped to 0, 90, 180 or 270, taking the first within 45 degrees in that
    /// order. The point is then pushed past the owner's box edge on that side, plus Border.
    /// Example: box Right 200 and a port at (180,50) with angle 10 give an inset of 20+20 and
    /// (220,50). Without an owner the box is the point itself, so the exit is Border away. Custom
    /// route ports return their point unchanged.
    /// </summary>
    static Vector2D PortBorderPoint(ConnectionPortWrapper port)
    {
      if (port.IsCustomRoutePort)
        return port.Point;
      var owner = port.Port.Owner;
      var rectBounds = owner != null
        ? owner.GetBoundingBox()
        : new Rectangle2D(port.Point, Vector2D.Empty);

      double inset;
      double userDirectionAngle = port.DirectionAngle;
      if (GeometryUtilities.AngleDiffInDegrees(0, userDirectionAngle) <= 45)
      {
        userDirectionAngle = 0;
        inset = rectBounds.Right - port.Point.X;
      }
      else if (GeometryUtilities.AngleDiffInDegrees(90, userDirectionAngle) <= 45)
      {
        userDirectionAngle = 90;
        inset = rectBounds.Bottom - port.Point.Y;
      }
      else if (GeometryUtilities.AngleDiffInDegrees(180, userDirectionAngle) <= 45)
      {
        userDirectionAngle = 180;
        inset = port.Point.X - rectBounds.Left;
      }
      else
      {
        userDirectionAngle = 270;
        inset = port.Point.Y - rectBounds.Top;
      }

      inset = Math.Max(inset, 0);
      inset += Border;
      return port.Point + Vector2D.FromPolar(
        inset, GeometryUtilities.ConvertToRadians(userDirectionAngle));
    }

    /// <summary>
    /// Free start end facing the end point, with the direction snapped by the rectangle-angle
    /// helper.
    /// </summary>
    ConnectionPortWrapper BuildStartPort(Vector2D start, Vector2D end)
    {
      double angle = GeometryUtilities.GetRectangleAngleInDegrees(
          GeometryUtilities.ConvertToDegrees((end - start).Angle));
      return BuildStartPort(start, end, angle);
    }

    ConnectionPortWrapper BuildEndPort(Vector2D start, Vector2D end)
    {
      double angle = GeometryUtilities.GetRectangleAngleInDegrees(
        GeometryUtilities.ConvertToDegrees((start - end).Angle));
      return BuildEndPort(start, end, angle);
    }
  }

  public partial class ConnectionLayoutEngine
  {
    /// <summary>
    /// Equal only when both are null, or when both have the same count and their points match
    /// pairwise within 1e-9.
    /// </summary>
    static bool IsEq(IEnumerable<Vector2D> old, IList<Vector2D> current)
    {
      if (old == null ^ current == null)
        return false;
      if (old == null && current == null)
        return true;
      int idx = 0;
      bool eq = false;
      foreach (var pt in old)
        if (idx < current.Count && pt.Equals(current[idx], 1e-9))
          ++idx;
        else
        {
          eq = true;
          break;
        }
      if (idx != current.Count)
        eq = true;
      return !eq;
    }

    /// <summary>
    /// Searches for a segment between a1-b1 and a2-b2, interpolated with the same factor on both
    /// sides, such that the rectangle set accepts it and its links from a0 and to b0. The midpoint
    /// is tried first with margin Border-1. Next come factors 0, 1, epsilon and 1-epsilon, and
    /// factors just outside each element near the area, closest to 0.5 first, with margin 10.
    /// Returns null when none fits.
    /// </summary>
    Tuple<Vector2D, Vector2D> FindValidSegm(Vector2D a1, Vector2D b1, Vector2D a2,
      Vector2D b2, Vector2D a0, Vector2D b0)
    {
      var a = (a1 + a2) / 2;
      var b = (b1 + b2) / 2;
      if (IsValidSegm(a0, b0, a, b, Border - 1))
        return new Tuple<Vector2D, Vector2D>(a, b);

      var q1 = Rectangle2D.UnionAll(new[]
        {
          new Rectangle2D(a1, Vector2D.Empty),
          new Rectangle2D(b1, Vector2D.Empty),
          new Rectangle2D(a2, Vector2D.Empty),
          new Rectangle2D(b2, Vector2D.Empty)
        });
      // Border as a fraction of the a1-a2 length, e.g. 0.1 for a length of 200.
      double epsilon = Border / (a2 - a1).Length;
      List<double> scales = new() { 0, 1, epsilon, 1 - epsilon };
      foreach (var element in elements)
      {
        Rectangle2D r2 = element.GetBoundingBox();
        if (((r2 & q1).Size == Vector2D.Empty))
          continue;
        var l1 = FindT(a1, a2, r2.TopLeft);
        var l2 = FindT(a1, a2, r2.TopRight);
        var l3 = FindT(a1, a2, r2.BottomLeft);
        var l4 = FindT(a1, a2, r2.BottomRight);
        double l = Math.Min(Math.Min(l1, l2), Math.Min(l3, l4)) - epsilon;
        double r = Math.Max(Math.Max(l1, l2), Math.Max(l3, l4)) + epsilon;
        if (l > 0)
          scales.Add(l);
        if (r < 1)
          scales.Add(r);
      }

      // Example: epsilon 0.1 and an element spanning 0.3 to 0.6 add 0.2 and 0.7, giving the order
      // 0.7, 0.2, then 0.1 and 0.9, then 0 and 1.
      scales.Sort((a, b) => Math.Sign(Math.Abs(a - 0.5) - Math.Abs(b - 0.5)));
      foreach (var scale in scales)
      {
        var left = a1 + (a2 - a1) * scale;
        var right = b1 + (b2 - b1) * scale;

        if (IsValidSegm(a0, b0, left, right, Border / 2))
          return new Tuple<Vector2D, Vector2D>(left, right);
      }

      return null;
    }

    /// <summary>
    /// Signed position of c's projection along a to b, in units of the a-b length: a (0,0), b
    /// (100,0) and c (-50,30) give -0.5.
    /// </summary>
    static double FindT(Vector2D a, Vector2D b, Vector2D c)
    {
      var proj = c.GetProjection(a, b);
      double param = (proj - a).Length / (b - a).Length;
      if ((proj - a) * (b - a) < 0)
        param = -param;
      return param;
    }

    bool IsValidSegm(Vector2D a1, Vector2D b1, Vector2D a2, Vector2D b2, double rectSizeChange)
    {
      return rectangleSet.CanPut(a1, a2, rectSizeChange) &&
        rectangleSet.CanPut(a2, b2, rectSizeChange) &&
        rectangleSet.CanPut(b2, b1, rectSizeChange);
    }

    /// <summary>
    /// Rounds to the nearest multiple of 10; Math.Round sends halves to even, so 85 becomes 80 and
    /// 95 becomes 100.
    /// </summary>
    static int SnapDouble(double value)
    {
      return (int)(Math.Round(value / 10) * 10);
    }

    /// <summary>
    /// Tests the dominant axis; an exact 45 degree segment is neither horizontal nor vertical.
    /// </summary>
    static bool IsHor(Vector2D a, Vector2D b)
    {
      var angle = (b - a).Angle;
      return Math.Abs(Math.Sin(angle)) < Math.Abs(Math.Cos(angle));
    }

    static bool IsVert(Vector2D a, Vector2D b)
    {
      var angle = (b - a).Angle;
      return Math.Abs(Math.Sin(angle)) > Math.Abs(Math.Cos(angle));
    }

    /// <summary>
    /// The port's lambdas capture point and angle, so this free port always reports the values
    /// fixed here.
    /// </summary>
    ConnectionPortWrapper BuildStartPort(Vector2D start, Vector2D end, double angle)
    {
      var point = start;
      return new ConnectionPortWrapper
      {
        Port = new PointPort(
            default,
            default,
            () => point,
            () => angle,
            default,
            ConnectionPortType.Master),
        DirectionAngle = angle,
        Point = point
      };
    }

    ConnectionPortWrapper BuildEndPort(Vector2D start, Vector2D end, double angle)
    {
      var point = end;
      return new ConnectionPortWrapper
      {
        Port = new PointPort(
            default,
            default,
            () => point,
            () => angle,
            default,
            ConnectionPortType.Master),
        DirectionAngle = angle,
        Point = point
      };
    }
  }
}
