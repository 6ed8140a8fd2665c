/*
 * Prepares a graph for a tree layout that a subclass performs in InnerLayout. It picks a main
 * direction, either given or chosen by counting edge orientations, and derives its angles, unit
 * vectors, axes and signs. Edges that point against that direction and close a cycle are marked
 * fake and taken out of the edge list. A topological order over the remaining edges is then built.
 * After InnerLayout, all vertices are shifted so the graph's centre point is where it was before.
 * Vertex caches each element's centre, size, enclosing radius and adjacency lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing.Connections
{
    class Vertex
    {
        public Vector2D Point { get; set; }
        /// <summary>
        /// Half the box diagonal, which is the radius of the circle enclosing the box; a 6x8 box
        /// gives 5.
        /// </summary>
        public double R { get; set; }
        public IDrawingElement Owner { get; set; }
        public Vector2D Size { get; set; }
        public List<Vertex> Edges { get; set; }
        public List<Vertex> IncomingEdges { get; set; }
        public List<Vertex> OutgoingEdges { get; set; }
        public int Num { get; set; }
        public double Width { get { return Size.X; } }
        public double Height { get { return Size.Y; } }
        public double Left { get { return Point.X - Width / 2; } }
        public double Right { get { return Point.X + Width / 2; } }
        public double Top { get { return Point.Y - Height / 2; } }
        public double Bottom { get { return Point.Y + Height / 2; } }
        public double CenterX { get { return Point.X; } }
        public double CenterY { get { return Point.Y; } }
        public Vertex(IDrawingElement owner, int num)
        {
            Owner = owner;
            Num = num;
            Rectangle2D bbox = owner.GetBoundingBox();
            Size = bbox.Size;
            Point = bbox.Center;
            R = Math.Sqrt(Size.X * Size.X + Size.Y * Size.Y) / 2;
            Edges = new List<Vertex>();
            IncomingEdges = new List<Vertex>();
            OutgoingEdges = new List<Vertex>();
        }
        public bool HasEdge(int vertexNumber)
        {
            return Edges.Count(v => v.Num == vertexNumber) > 0;
        }
    }
    abstract class TreeGraphLayoutAlgo<T> : AbstractGraphLayoutAlgo<T> where T : TreeGraphLayoutAlgoArgs
    {
        /// <summary>
        /// Vertex Num values index isFakeEdge, color, topSort and vl, so they must run from 0 to
        /// n-1.
        /// </summary>
        protected int n;
        protected List<Vertex> vl;
        protected List<Tuple<Vertex, Vertex>> el;
        private int curColor;
        private int[] color;
        protected bool[,] isFakeEdge;
        protected int[] topSort;
        private bool[] topSortWas;
        private int topSortPointer;
        private int[] deep;
        protected double mainAngle, mainAngle2, mainAngle3;
        protected Vector2D mainDir, mainDir2;
        protected Direction direction, direction2;
        protected int directionSign, direction2Sign;

        public abstract void InnerLayout(Graph graph, T args);
        
        /// <summary>
        /// el must be filled before GetDirection, because Auto counts its edges. DeleteCycles must
        /// run before the topological sort so the depth-first search can skip fake edges.
        /// </summary>
        public override void ParameterizedLayout(Graph graph, T args)
        {
            n = graph.VertexCount;
            vl = graph.VertexList;
            el = new List<Tuple<Vertex, Vertex>>();
            el.AddRange(graph.EdgeList);
            isFakeEdge = new bool[n, n];
            // The centre is taken before any movement so it can be restored after InnerLayout.
            var mc = graph.CalcCenterPoint();
            int DIRECTION = GetDirection(args.Direction);
            mainAngle = GeometryUtilities.ConvertToRadians(DIRECTION * 90);
            mainAngle2 = GeometryUtilities.ConvertToRadians(DIRECTION * 90 + 90);
            mainAngle3 = GeometryUtilities.ConvertToRadians(DIRECTION * 90 + 180);
            mainDir = Vector2D.FromPolar(1, -mainAngle);
            mainDir2 = Vector2D.FromPolar(1, -mainAngle2);
            direction = (DIRECTION % 2 == 0 ? Direction.Horizontal : Direction.Vertical);
            direction2 = Vector2D.PerpendicularDirection(direction);
            // Direction 0 or 3 gives +1 on the main axis, and 2 or 3 gives +1 on the cross axis.
            directionSign = (DIRECTION == 0 || DIRECTION == 3 ? 1 : -1);
            direction2Sign = (DIRECTION == 3 || DIRECTION == 2 ? 1 : -1);

            DeleteCycles(mainDir);
            topSort = new int[n];
            topSortWas = new bool[n];
            // The array is filled from the end: a vertex is stored after all its successors
            // finish, so every non-fake edge runs from an earlier entry to a later one.
            topSortPointer = n - 1;
            for (int u = 0; u < n; u++)
                if (!topSortWas[u])
                    TopSortDfs(u);

            InnerLayout(graph, args);
            
            var c = graph.CalcCenterPoint();
            foreach(var v in vl)
            {
                v.Point += mc - c;
            }
        }
        
        /// <summary>
        /// deep is the longest run of non-fake edges down to a vertex without successors. Reverse
        /// topological order ensures successors are computed first; for a chain a to b to c the
        /// depths are 2, 1, 0. The bubble sort then orders by descending depth, with ties ordered
        /// by position along mainDir2. A non-fake edge u to v gives deep[u] &gt; deep[v], so the
        /// order stays topological.
        /// </summary>
        protected void DeepResort()
        {
            
            deep = new int[n];
            for (int i = n - 1; i >= 0; i--)
            {
                deep[topSort[i]] = 0;
                foreach (var v in vl[topSort[i]].OutgoingEdges)
                    if(!isFakeEdge[topSort[i], v.Num])
                        deep[topSort[i]] = Math.Max(deep[topSort[i]], deep[v.Num] + 1);
            }
            for (int k = 0; k < n; k++)
                for (int i = 0; i < n - 1 - k; i++)
                {
                    if (deep[topSort[i]] < deep[topSort[i + 1]] ||
                        deep[topSort[i]] == deep[topSort[i + 1]] &&
                        Vector2D.DotProduct(vl[topSort[i]].Point, mainDir2) > Vector2D.DotProduct(vl[topSort[i + 1]].Point, mainDir2))
                    {
                        int tmp = topSort[i];
                        topSort[i] = topSort[i + 1];
                        topSort[i + 1] = tmp;
                    }
                }
        }

        private int GetDirection(TreeGraphLayoutAlgoDirection direction)
        {
            switch(direction)
            {
                case TreeGraphLayoutAlgoDirection.Auto:
                    int[] c = new int[4];
                    foreach (var e in el)
                        c[GetEdgeType(e.Item1, e.Item2)]++;
                    // Counts are tripled before adding a bias of 1 for direction 0 and 2 for
                    // direction 3. The bias breaks only exact ties, which go to 3 and then 0, and
                    // can never beat a difference of one edge. An empty graph gets 3.
                    c[0] = c[0] * 3 + 1;
                    c[1] = c[1] * 3;
                    c[2] = c[2] * 3;
                    c[3] = c[3] * 3 + 2;
                    int best = 0;
                    for (int i = 0; i < 4; i++)
                        if (c[i] > c[best])
                            best = i;
                    return best;
                case TreeGraphLayoutAlgoDirection.LeftToRight:
                    return 0;
                case TreeGraphLayoutAlgoDirection.BottomToTop:
                    return 1;
                case TreeGraphLayoutAlgoDirection.RightToLeft:
                    return 2;
                case TreeGraphLayoutAlgoDirection.TopToBottom:
                    return 3;
                default:
                    return 3;
            }
        }

        /// <summary>
        /// Negates the angle the same way mainDir does, then integer-divides the degrees by 90 to
        /// pick a counter index.
        /// </summary>
        private int GetEdgeType(Vertex v1, Vertex v2)
        {
            return GeometryUtilities.GetRectangleAngleInDegrees(GeometryUtilities.ConvertToDegrees(
                -(v2.Point - v1.Point).Angle)) / 90;
        }
        
        private void TopSortDfs(int u)
        {
            topSortWas[u] = true;
            foreach (var v in vl[u].OutgoingEdges)
                if (!isFakeEdge[u, v.Num] && !topSortWas[v.Num])
                    TopSortDfs(v.Num);
            topSort[topSortPointer--] = u;
        }
        
        /// <summary>
        /// Only edges whose projection on the main direction is zero or negative are checked. Such
        /// an edge is removed and marked fake when its start is reachable from its end, because
        /// then it closes a cycle. A copy is iterated because el shrinks during the loop. curColor
        /// is raised for each check, so color never needs clearing.
        /// </summary>
        private void DeleteCycles(Vector2D dir)
        {
            curColor = 0;
            color = new int[n];
            
            List<Tuple<Vertex, Vertex>> _el = new List<Tuple<Vertex, Vertex>>();
            _el.AddRange(el);
            
            foreach (var e in _el)
                if (Vector2D.DotProduct(e.Item2.Point - e.Item1.Point, dir) <= 0)
                {
                    curColor++;
                    if (Achievable(e.Item2, e.Item1))
                    {
                        el.Remove(e);
                        isFakeEdge[e.Item1.Num, e.Item2.Num] = true;
                    }
                }
        }

        /// <summary>
        /// Depth-first search over el only, so edges already removed are not followed; color marks
        /// the vertices visited by the current search.
        /// </summary>
        private bool Achievable(Vertex u, Vertex v)
        {
            if (u == v)
                return true;
            color[u.Num] = curColor;
            foreach (var e in el)
                if (e.Item1 == u && color[e.Item2.Num] != curColor && Achievable(e.Item2, v))
                    return true;
            return false;
        }
    }
}
