/*
 * Snaps the graph's vertices onto an integer lattice and then maps lattice columns and rows back
 * to coordinates, so shapes that roughly line up end up in exact rows and columns.
 * ParameterizedLayout takes the unvisited vertex with the smallest Y as a row seed and extends its
 * lattice row left and right with the nearest vertically overlapping unvisited vertices. It then
 * shifts that row sideways against the rows already placed and moves down Step rows.
 * ElementRectangleNet holds the lattice and the balance measure, and after all rows it nudges
 * vertices into free neighbouring cells. Finally, sweeps outward from the vertex nearest the
 * centre assign coordinates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Belrelio;

namespace Belrelio.Drawing.Connections
{
    /// <summary>
    /// Аргументы алгоритма выравнивания
    /// </summary>
    internal class AlignmentGraphLayoutAlgoArgs : GraphLayoutAlgoArgs
    {
        /// <summary>
        /// Отступ между вершинами по горизонтали
        /// </summary>
        public double XIndent { get; set; }

        /// <summary>
        /// Отступ между вершинами по вертикали
        /// </summary>
        public double YIndent { get; set; }

        /// <summary>
        /// Сколько ячеек отступ между вершинами
        /// </summary>
        public int Step { get; set; }

        /// <summary>
        /// Отступы между вершинами
        /// </summary>
        public Vector2D Indent { get { return new Vector2D(XIndent, YIndent); } }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="xIndent"></param>
        /// <param name="yIndent"></param>
        /// <param name="step"></param>
        public AlignmentGraphLayoutAlgoArgs(double xIndent, double yIndent, int step)
        {
            XIndent = xIndent;
            YIndent = yIndent;
            Step = step;
        }
    }

    /// <summary>
    /// Алгоритм выравнивания
    /// </summary>
    internal class AlignmentGraphLayoutAlgo : AbstractGraphLayoutAlgo<AlignmentGraphLayoutAlgoArgs>
    {
        /// <summary>
        /// Per-call state written by ParameterizedLayout and read by FindUpper, FindLeft, FindRight
        /// and FindXNear; was[i] marks vl[i] as already on the lattice, so each vertex is taken as
        /// a seed or chain member only once.
        /// </summary>
        private bool[] was;
        private int n;
        private List<Vertex> vl;
        private ElementRectangleNet net;

        /// <summary>
        /// Позиция в решетке
        /// </summary>
        public struct Position
        {
            public int X { get; set; }
            public int Y { get; set; }

            public Position(int x, int y) : this()
            {
                X = x;
                Y = y;
            }

            /// <summary>
            /// Selects the coordinate along a direction: Horizontal gives X and every other value
            /// gives Y, which lets DiffBalance run the same test for both axes.
            /// </summary>
            public int this[Direction d]
            {
                get
                {
                    return d == Direction.Horizontal ? X : Y;
                }

                set
                {
                    if (d == Direction.Horizontal)
                        X = value;
                    else
                        Y = value;
                }
            }

            public override bool Equals(object obj)
            {
                if (ReferenceEquals(null, obj))
                    return false;

                // Only a boxed Position compares equal; the null check comes first because calling
                // GetType on null would throw.
                if (obj.GetType() != typeof(Position))
                    return false;

                return Equals((Position)obj);
            }

            public override int GetHashCode()
            {
                unchecked
                {
                    // Needed because Position is a key of PositionToObject; unchecked lets X * 397
                    // wrap instead of throwing under checked arithmetic, and (1, 2) hashes to 397
                    // ^ 2 = 399.
                    return (X * 397) ^ Y;
                }
            }

            public bool Equals(Position other)
            {
                return other.X == X && other.Y == Y;
            }
        }
        /// <summary>
        /// Выравнивающая сетка
        /// </summary>
        private class ElementRectangleNet
        {
            /// <summary>
            /// The two maps mirror each other, one vertex per occupied cell and one cell per
            /// vertex; Put and Remove update both together.
            /// </summary>
            public Dictionary<Vertex, Position> ObjectToPosition { get; set; }
            public Dictionary<Position, Vertex> PositionToObject { get; set; }

            /// <summary>
            /// Bounding box of every cell ever filled. It starts at the origin, only grows in Put
            /// and is not shrunk by Remove, so it can include empty columns and rows. It sizes the
            /// X and Y arrays in ParameterizedLayout.
            /// </summary>
            public int Left { get; private set; }
            public int Right { get; private set; }
            public int Top { get; private set; }
            public int Bottom { get; private set; }

            public AlignmentGraphLayoutAlgoArgs Args { get; private set; }

            public ElementRectangleNet(AlignmentGraphLayoutAlgoArgs args)
            {
                ObjectToPosition = new Dictionary<Vertex, Position>();
                PositionToObject = new Dictionary<Position, Vertex>();

                Top = Bottom = 0; Right = Left = 0;
                Args = args;
            }

            public void Put(Vertex putVertex, Position position)
            {
                Put(putVertex, position.X, position.Y);
            }

            public void Put(Vertex putVertex, int x, int y)
            {
                Position pos = new Position(x, y);
                // Put overwrites both map entries without clearing an older cell of the same
                // vertex, which is why every move calls Remove first.
                ObjectToPosition[putVertex] = pos;
                PositionToObject[pos] = putVertex;

                Left = Math.Min(Left, x);
                Right = Math.Max(Right, x);
                Top = Math.Min(Top, y);
                Bottom = Math.Max(Bottom, y);
            }

            public void Remove(Vertex popVertex)
            {
                if (!ObjectToPosition.ContainsKey(popVertex))
                    throw new Exception();

                Position pos = ObjectToPosition[popVertex];
                ObjectToPosition.Remove(popVertex);
                PositionToObject.Remove(pos);
            }

            /// <summary>
            /// Places putVertex at the cell of originalVertex offset by dist and throws if that
            /// cell is taken, so a row chain can never overwrite a vertex.
            /// </summary>
            public void PutNear(Vertex originalVertex, Vertex putVertex, Position dist)
            {
                if (!ObjectToPosition.ContainsKey(originalVertex))
                    throw new Exception();

                Position originalPos = ObjectToPosition[originalVertex];

                Position newPos = new Position(originalPos.X + dist.X, originalPos.Y + dist.Y);

                if (PositionToObject.ContainsKey(newPos))
                    throw new Exception(); // плохо, что на это место уже поставили объект
                else
                    Put(putVertex, newPos);
            }

            /// <summary>
            /// Row neighbours are Step columns apart, four by default, which leaves free columns
            /// between them for CorrectTrueOffset and Stir to shift into.
            /// </summary>
            public void PutLeft(Vertex originalVertex, Vertex putVertex)
            {
                PutNear(originalVertex, putVertex, new Position(-Args.Step, 0));
            }

            public void PutRight(Vertex originalVertex, Vertex putVertex)
            {
                PutNear(originalVertex, putVertex, new Position(Args.Step, 0));
            }

            public Vertex GetVertexOrNull(Position p)
            {
                if (PositionToObject.ContainsKey(p))
                    return PositionToObject[p];
                else
                    return null;
            }

            /// <summary>
            /// Slides the whole row at yLevel one column at a time while that lowers the absolute
            /// summed balance against all other vertices. When ParameterizedLayout calls this,
            /// those other vertices are the earlier rows.
            /// </summary>
            public void CorrectTrueOffset(int yLevel)
            {
                List<Vertex> parents = new List<Vertex>();
                List<Vertex> childs = new List<Vertex>();

                foreach (KeyValuePair<Vertex, Position> pair in ObjectToPosition)
                {
                    if (pair.Value.Y == yLevel)
                        childs.Add(pair.Key);
                    else
                        parents.Add(pair.Key);
                }

                while (true)
                {
                    double nul = 0;
                    double left = 0, right = 0;

                    foreach (Vertex p in parents)
                    {
                        foreach (Vertex c in childs)
                        {
                            // The three sums price the row as it stands and shifted one column
                            // left or right; add goes into the child-minus-parent column gap,
                            // matching a shift of every child.
                            nul += DiffBalance(p, c, 0, Direction.Horizontal);
                            left += DiffBalance(p, c, -1, Direction.Horizontal);
                            right += DiffBalance(p, c, +1, Direction.Horizontal);
                        }
                    }

                    // Each pass picks the better shift, preferring +1 when both sides are equal.
                    // The new zero-shift sum equals the chosen side sum, so its absolute value
                    // strictly falls from pass to pass until neither side improves.
                    if (Math.Abs(left) < Math.Abs(nul) || Math.Abs(right) < Math.Abs(nul))
                    {
                        int addIndex = Math.Abs(left) < Math.Abs(right) ? -1 : 1;

                        // All new columns are computed before any Remove, and all Removes run
                        // before any Put. This way a child moved into a cell a sibling still holds
                        // cannot have its new entry overwritten or deleted by that sibling's
                        // update.
                        List<Tuple<Vertex, int>> buffer = new List<Tuple<Vertex, int>>(); // Vertex, newX
                        foreach (Vertex v in childs)
                        {
                            buffer.Add(new Tuple<Vertex, int>(v, ObjectToPosition[v].X + addIndex));
                        }

                        foreach (Vertex v in childs)
                        {
                            Remove(v);
                        }

                        foreach (Tuple<Vertex, int> tuple in buffer)
                        {
                            Put(tuple.Item1, tuple.Item2, yLevel);
                        }
                    }
                    else
                        break;
                }
            }

            /// <summary>
            /// Balance of child c against parent p along dir, with add added to c's lattice offset.
            /// When the shapes overlap along dir (centre gap below half their summed sizes), it
            /// compares the real gap with the lattice gap times twice the indent. Otherwise it
            /// reports the real gap only when the lattice order contradicts it.
            /// </summary>
            private double DiffBalance(Vertex p, Vertex c, int add, Direction dir)
            {
                int diffRect = ObjectToPosition[c][dir] - ObjectToPosition[p][dir] + add;
                double diffAbs = c.Point[dir] - p.Point[dir];

                if (Math.Abs(diffAbs) < (c.Size[dir] + p.Size[dir]) / 2)
                {
                    // Example with the default X indent 80.2: centres 100 apart, widths 120 each,
                    // same column. add 0 gives 100 and add +1 gives -160.4 + 100 = -60.4, so a
                    // one-column shift right lowers the imbalance.
                    return -diffRect * Args.Indent[dir] * 2 + diffAbs;
                }
                else
                {
                    // Math.Sign of a zero column gap is 0, so two vertices sharing a column with
                    // distinct real positions also count as out of order and return diffAbs.
                    if (Math.Sign(diffRect) != Math.Sign(diffAbs))
                        return diffAbs;
                    else
                        return 0;
                }
            }

            /// <summary>
            /// Sums the pairwise balance of c against every other occupied cell, so Stir can price
            /// moving c alone by add.
            /// </summary>
            private double DiffBalance(Vertex c, int add, Direction dir)
            {
                double res = 0;

                foreach (KeyValuePair<Position, Vertex> pair in PositionToObject)
                {
                    if (!ReferenceEquals(pair.Value, c))
                        res += DiffBalance(pair.Value, c, add, dir);
                }

                return res;
            }

            private bool FreeSpace(Position p)
            {
                return !PositionToObject.ContainsKey(p);
            }

            public void Stir()
            {
                // Despite its name, stabilized is true while the previous pass moved something;
                // passes repeat until a pass makes no move.
                bool stabilized = true;

                // A snapshot list is iterated because Remove and Put change ObjectToPosition, and
                // enumerating a Dictionary while it is modified throws InvalidOperationException.
                List<Vertex> vOrder = ObjectToPosition.Select(pair => pair.Key).ToList();

                while (stabilized)
                {
                    stabilized = false;

                    foreach (Vertex v in vOrder)
                    {
                        Position p = ObjectToPosition[v];
                        Position p2 = new Position(p.X - 1, p.Y);
                        Position p3 = new Position(p.X + 1, p.Y);
                        Position p4 = new Position(p.X, p.Y - 1);
                        Position p5 = new Position(p.X, p.Y + 1);

                        // Only the first free neighbour in the order left, right, up, down is
                        // tried, so if left is free but not better, right is not considered. A
                        // move needs a strict drop in absolute balance.
                        if (FreeSpace(p2))
                        {
                            if (Math.Abs(DiffBalance(v, 0, Direction.Horizontal)) > Math.Abs(DiffBalance(v, -1, Direction.Horizontal)))
                            {
                                Remove(v);
                                Put(v, p2);
                                stabilized = true;
                            }
                        }
                        else if (FreeSpace(p3))
                        {
                            if (Math.Abs(DiffBalance(v, 0, Direction.Horizontal)) > Math.Abs(DiffBalance(v, 1, Direction.Horizontal)))
                            {
                                Remove(v);
                                Put(v, p3);
                                stabilized = true;
                            }
                        }
                        else if (FreeSpace(p4))
                        {
                            if (Math.Abs(DiffBalance(v, 0, Direction.Vertical)) > Math.Abs(DiffBalance(v, -1, Direction.Vertical)))
                            {
                                Remove(v);
                                Put(v, p4);
                                stabilized = true;
                            }
                        }
                        else if (FreeSpace(p5))
                        {
                            if (Math.Abs(DiffBalance(v, 0, Direction.Vertical)) > Math.Abs(DiffBalance(v, 1, Direction.Vertical)))
                            {
                                Remove(v);
                                Put(v, p5);
                                stabilized = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Получить умолчальные аргументы
        /// </summary>
        /// <param name="graph"></param>
        /// <returns></returns>
        public override AlignmentGraphLayoutAlgoArgs GetDefaultArgs(Graph graph)
        {
            // Defaults are twice the shared indent on both axes, 80.2, and a lattice step of 4;
            // the graph argument is not used.
            return new AlignmentGraphLayoutAlgoArgs(2 * GraphLayoutAlgoArgs.DefaultIndent, 2 * GraphLayoutAlgoArgs.DefaultIndent, 4);
        }

        /// <summary>
        /// Выполнить
        /// </summary>
        /// <param name="graph"></param>
        /// <param name="args"></param>
        public override void ParameterizedLayout(Graph graph, AlignmentGraphLayoutAlgoArgs args)
        {
            // n, vl, net and was are reset here, so the finder methods only hold meaningful state
            // during a call.
            n = graph.VertexCount;
            vl = graph.VertexList;
            net = new ElementRectangleNet(args);

            was = new bool[graph.VertexCount];

            // y is the lattice row of the next seed. apply marks the first seed, which goes to
            // column 0; later seeds take the column of the already placed vertex nearest to them
            // in X.
            int y = 0;
            bool apply = true;
            while (true)
            {
                int findV = FindUpper();
                if (findV == -1)
                    break;

                was[findV] = true;

                int x = 0;
                if (apply)
                    apply = false;
                else
                    x = FindXNear(vl[findV]);

                net.Put(vl[findV], x, y);

                int cur;
                int nn;

                cur = findV;
                // Walks outward from the seed. Each step takes the nearest unvisited vertex on
                // that side that overlaps the current one vertically and puts it Step columns
                // further out, so a row becomes the chain of shapes lining up with the seed.
                while ((nn = FindLeft(cur)) != -1)
                {
                    was[nn] = true;
                    net.PutLeft(vl[cur], vl[nn]);
                    cur = nn;
                }

                cur = findV;
                while ((nn = FindRight(cur)) != -1)
                {
                    was[nn] = true;
                    net.PutRight(vl[cur], vl[nn]);
                    cur = nn;
                }

                // Row 0 has nothing placed before it to balance against, so only later rows are
                // shifted.
                if (y > 0)
                    net.CorrectTrueOffset(y);

                y += args.Step;
            }

            // Stir runs before the empty check and makes no moves when there are no vertices; the
            // return then skips the anchor lookup, which reads vl[0].
            net.Stir();

            if (n == 0)
                return;

            // The anchor is the vertex nearest the graph centre, lowest index on ties. Its column
            // and row get its own X and Y, so it keeps its place and all other coordinates are
            // built outward from it.
            Vector2D center = graph.CalcCenterPoint();

            int minDiffV = 0;
            for (int i = 0; i < n; i++)
                if ((center - vl[i].Point).Length < (center - vl[minDiffV].Point).Length)
                    minDiffV = i;

            Position centerPos = net.ObjectToPosition[vl[minDiffV]];

            double[] X = new double[net.Right - net.Left + 1];
            X[centerPos.X - net.Left] = vl[minDiffV].Point.X;

            int a;
            a = centerPos.X;
            // a is the nearest column already given a coordinate. For column i, need is the
            // largest half-width sum of shapes sharing a row in columns a and i, raised by half
            // when one of the two cells is empty. For example, widths 100 and 60 give 80, so X[i]
            // = X[a] - 160.2 with the default indent, while a lone width 60 gives 45.
            for (int i = centerPos.X - 1; i >= net.Left; i--)
            {
                double need = 0;
                int fF = 0;
                for (int j = net.Top; j <= net.Bottom; j++)
                {
                    Position h1 = new Position(a, j);
                    Position h2 = new Position(i, j);
                    Vertex h1v = net.GetVertexOrNull(h1);
                    Vertex h2v = net.GetVertexOrNull(h2);
                    double currentNeed = (h1v == null ? 0d : h1v.Width / 2) + (h2v == null ? 0d : h2v.Width / 2);
                    if (h1v == null || h2v == null)
                        currentNeed *= 1.5;
                    need = Math.Max(need, currentNeed);

                    if (h2v != null)
                        fF = 1;
                }

                // An empty column has fF = 0, so it gets the same coordinate as a and a does not
                // advance; empty columns add no spacing.
                X[i - net.Left] = X[a - net.Left] - (need + args.XIndent) * fF;

                if (fF != 0)
                    a = i;
            }

            a = centerPos.X;
            // Mirror of the left sweep, adding the spacing for columns right of the anchor.
            for (int i = centerPos.X + 1; i <= net.Right; i++)
            {
                double need = 0;
                int fF = 0;
                for (int j = net.Top; j <= net.Bottom; j++)
                {
                    Position h1 = new Position(a, j);
                    Position h2 = new Position(i, j);
                    Vertex h1v = net.GetVertexOrNull(h1);
                    Vertex h2v = net.GetVertexOrNull(h2);
                    double currentNeed = (h1v == null ? 0 : h1v.Width / 2) + (h2v == null ? 0 : h2v.Width / 2);
                    if (h1v == null || h2v == null)
                        currentNeed *= 1.5;
                    need = Math.Max(need, currentNeed);

                    if (h2v != null)
                        fF = 1;
                }

                X[i - net.Left] = X[a - net.Left] + (need + args.XIndent) * fF;

                if (fF != 0)
                    a = i;
            }

            // Rows get coordinates the same way, using heights and YIndent, first upward from the
            // anchor's row and then downward.
            double[] Y = new double[net.Bottom - net.Top + 1];
            Y[centerPos.Y - net.Top] = vl[minDiffV].Point.Y;

            a = centerPos.Y;
            for (int i = centerPos.Y - 1; i >= net.Top; i--)
            {
                double need = 0;
                int fF = 0;
                for (int j = net.Left; j <= net.Right; j++)
                {
                    Position h1 = new Position(j, a);
                    Position h2 = new Position(j, i);
                    Vertex h1v = net.GetVertexOrNull(h1);
                    Vertex h2v = net.GetVertexOrNull(h2);
                    double currentNeed = (h1v == null ? 0 : h1v.Height / 2) + (h2v == null ? 0 : h2v.Height / 2);
                    if (h1v == null || h2v == null)
                        currentNeed *= 1.5;
                    need = Math.Max(need, currentNeed);

                    if (h2v != null)
                        fF = 1;
                }

                Y[i - net.Top] = Y[a - net.Top] - (need + args.YIndent) * fF;

                if (fF != 0)
                    a = i;
            }

            a = centerPos.Y;
            for (int i = centerPos.Y + 1; i <= net.Bottom; i++)
            {
                double need = 0;
                int fF = 0;
                for (int j = net.Left; j <= net.Right; j++)
                {
                    Position h1 = new Position(j, a);
                    Position h2 = new Position(j, i);
                    Vertex h1v = net.GetVertexOrNull(h1);
                    Vertex h2v = net.GetVertexOrNull(h2);
                    // This downward sweep adds the two half-heights directly, with no 1.5 factor
                    // when one cell is empty.
                    need = Math.Max(need, (h1v == null ? 0 : h1v.Height / 2) + (h2v == null ? 0 : h2v.Height / 2));

                    if (h2v != null)
                        fF = 1;
                }

                Y[i - net.Top] = Y[a - net.Top] + (need + args.YIndent) * fF;

                if (fF != 0)
                    a = i;
            }

            // Every vertex has a lattice cell, so the lookup finds it, and the vertex moves to its
            // column's X and its row's Y.
            foreach (Vertex v in vl)
            {
                Position p = net.ObjectToPosition[v];
                v.Point = new Vector2D(X[p.X - net.Left], Y[p.Y - net.Top]);
            }
        }

        /// <summary>
        /// Поиск вершины слева
        /// </summary>
        /// <param name="cur"></param>
        /// <returns></returns>
        private int FindLeft(int cur)
        {
            int ans = -1; // индекс вершины, смежной слева с вершиной 
            double diff = double.MaxValue; // ближайшая длина расстояния до вершины слева
            for (int i = 0; i < n; i++)
            {
                if (was[i]) // если вершину уже посетили
                    continue; // то пропустить

                if (vl[i].Point.X < vl[cur].Point.X) // если расположена левее
                {
                    // For example, heights 40 and 60 accept a centre difference in Y under 50.
                    if (Math.Abs(vl[i].Point.Y - vl[cur].Point.Y)
                        < (vl[i].Height + vl[cur].Height) / 2) // если расположена достаточно близко по высоте
                    {
                        double idiff = vl[cur].Point.X - vl[i].Point.X; // расстояние между вершинами
                        if (ans == -1 || idiff < diff) // если либо искомого ближайшего соседа еще не нашли, либо возможно стал ближе
                        {
                            diff = idiff;
                            ans = i;
                        }
                    }
                }
            }
            return ans;
        }

        /// <summary>
        /// Поиск вершины справа
        /// </summary>
        /// <param name="cur"></param>
        /// <returns></returns>
        private int FindRight(int cur)
        {
            int ans = -1; // индекс вершины, смежной справа с вершиной 
            double diff = double.MaxValue; // ближайшая длина расстояния до вершины справа
            for (int i = 0; i < n; i++)
            {
                if (was[i]) // если вершину уже посетили
                    continue; // то пропустить

                if (vl[i].Point.X > vl[cur].Point.X) // если расположена справа
                {
                    if (Math.Abs(vl[i].Point.Y - vl[cur].Point.Y)
                        < (vl[i].Height + vl[cur].Height) / 2) // если расположена достаточно близко по высоте
                    {
                        double idiff = vl[i].Point.X - vl[cur].Point.X; // расстояние между вершинами
                        if (ans == -1 || idiff < diff) // если либо искомого ближайшего соседа еще не нашли, либо возможно стал ближе
                        {
                            diff = idiff;
                            ans = i;
                        }
                    }
                }
            }
            return ans;
        }

        /// <summary>
        /// Поиск ближайшего в алгоритме расположения по X
        /// </summary>
        /// <param name="vertex"></param>
        /// <returns></returns>
        private int FindXNear(Vertex vertex)
        {
            // Returns the lattice column of the placed vertex whose X is nearest, taking the first
            // met in the dictionary's enumeration on ties. Returns 0 when nothing is placed yet.
            int ans = 0;
            double diff = double.PositiveInfinity;

            foreach (KeyValuePair<Vertex, Position> pair in net.ObjectToPosition)
            {
                double curr = Math.Abs(pair.Key.Point.X - vertex.Point.X);

                if (curr < diff)
                {
                    diff = curr;
                    ans = pair.Value.X;
                }
            }

            return ans;
        }

        /// <summary>
        /// Поиск самого верхней вершины
        /// </summary>
        /// <returns></returns>
        private int FindUpper()
        {
            int ans = -1; // индекс самой верхней из непосещенных вершин
            for (int i = 0; i < n; i++)
            {
                if (was[i]) // если вершину уже посетили
                    continue; // то пропустить

                if (ans != -1) // если нашли какую-то вершину
                {
                    if (!(vl[ans].Point.Y > vl[i].Point.Y)) // а искомая находится ниже найденной
                        continue; // то пропустить
                }

                ans = i;
            }
            // Ties in Y keep the lowest index, because only a strictly smaller Y replaces ans; -1
            // means every vertex is visited and ends the row loop in ParameterizedLayout.
            return ans;
        }
    }
}
