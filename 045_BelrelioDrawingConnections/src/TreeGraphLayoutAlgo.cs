/*
 * Base for layered tree layouts of a graph. ParameterizedLayout picks one of four axis-aligned
 * directions, marks as fake the back edges that close cycles, and topologically sorts the rest;
 * the subclass's InnerLayout then places the vertices using these fields, and the whole graph is
 * shifted back so its center point is unchanged. Vertices are indexed by Num into vl, color,
 * isFakeEdge and the sort arrays, so Num must match each vertex's position in VertexList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio;

namespace Belrelio.Drawing.Connections
{
    internal abstract class TreeGraphLayoutAlgo<T> : AbstractGraphLayoutAlgo<T> where T : TreeGraphLayoutAlgoArgs
    {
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

        protected double mainAngle;
        protected double mainAngle2;
        protected double mainAngle3;
        protected Vector2D mainDir;
        protected Vector2D mainDir2;
        protected Direction direction;
        protected Direction direction2;
        protected int directionSign;
        protected int direction2Sign;

        public override void ParameterizedLayout(Graph graph, T args)
        {
            n = graph.VertexCount;
            vl = graph.VertexList;
            el = new List<Tuple<Vertex, Vertex>>();
            // el is a separate list, so removing fake edges from it leaves graph.EdgeList as it
            // was.
            el.AddRange(graph.EdgeList);
            isFakeEdge = new bool[n, n];
            Vector2D sc = graph.CalcCenterPoint();
            int d = GetDirection(args.Direction);
            switch (d)
            {
                case 0:
                case 3:
                    directionSign = 1;
                    break;
                default:
                    directionSign = -1;
                    break;
            }

            direction = d % 2 == 0 ? Direction.X : Direction.Y;
            direction2 = Vector2D.PerpendicularDirection(direction);

            // d counts quarter turns: d = 1 gives mainAngle 90°, mainAngle2 180° and mainAngle3
            // 270°, converted to radians; the main axis is X for even d and Y for odd d.
            mainAngle = GeometryUtilities.ConvertToRadians(d * 90);
            mainAngle2 = GeometryUtilities.ConvertToRadians(d * 90 + 90);
            mainAngle3 = GeometryUtilities.ConvertToRadians(d * 90 + 180);

            mainDir = Vector2D.FromPolar(1, -mainAngle);
            mainDir2 = Vector2D.FromPolar(1, -mainAngle2);
            direction2Sign = d == 3 || d == 2 ? 1 : -1;

            DeleteCycles(mainDir);
            topSort = new int[n];
            topSortWas = new bool[n];
            // The DFS fills topSort from the back, so the reversed finishing order puts each
            // vertex before every vertex it reaches by non-fake edges.
            topSortPointer = n - 1;
            for (int i = 0; i < n; i++)
            {
                if (!topSortWas[i])
                {
                    TopSortDfs(i);
                }
            }

            InnerLayout(graph, args);

            Vector2D newSc = graph.CalcCenterPoint();

            // sc - newSc undoes any overall shift InnerLayout introduced, keeping the graph's
            // center point where it started.
            foreach (var element in vl)
            {
                element.Point += sc - newSc;
            }
        }

        public abstract void InnerLayout(Graph graph, T args);

        protected void DeepResort()
        {
            deep = new int[n];
            // Walking topSort backwards handles successors first, so deep[v] becomes the longest
            // non-fake path from v: for a→b→c, c gets 0, b gets 1 and a gets 2.
            for (int i = n - 1; i >= 0; i--)
            {
                deep[topSort[i]] = 0;
                foreach (Vertex edge in vl[topSort[i]].OutgoingEdges)
                {
                    if (!isFakeEdge[topSort[i], edge.Num])
                    {
                        deep[topSort[i]] = Math.Max(deep[topSort[i]], deep[edge.Num] + 1);
                    }
                }
            }

            for (int i = 0; i < n; i++)
            {
                // Bubble sort: deeper vertices come first, and ties are ordered by increasing
                // projection on mainDir2. The result stays topological, because every non-fake
                // edge leads to a strictly smaller depth.
                for (int j = 0; j < n - 1 - i; j++)
                {
                    if (deep[topSort[j]] < deep[topSort[j + 1]] || (deep[topSort[j]] == deep[topSort[j + 1]]
                        && vl[topSort[j]].Point * mainDir2 > vl[topSort[j + 1]].Point * mainDir2))
                    {
                        int v = topSort[j];
                        topSort[j] = topSort[j + 1];
                        topSort[j + 1] = v;
                    }
                }
            }
        }

        private int GetDirection(TreeGraphLayoutAlgoDirection direction)
        {
            switch (direction)
            {
                case TreeGraphLayoutAlgoDirection.Auto:
                    int[] direction1 = new int[4];
                    foreach (var edge in this.el)
                    {
                        direction1[GetEdgeType(edge.Item1, edge.Item2)]++;
                    }

                    // Counts are tripled so the +1 and +2 only break ties: equal counts favour
                    // type 3, then type 0, and the strict > keeps the lowest index among the rest.
                    direction1[0] = direction1[0] * 3 + 1;
                    direction1[1] = direction1[1] * 3;
                    direction1[2] = direction1[2] * 3;
                    direction1[3] = direction1[3] * 3 + 2;
                    int maxDir = 0;
                    for (int i = 0; i < 4; i++)
                    {
                        if (direction1[i] > direction1[maxDir])
                        {
                            maxDir = i;
                        }
                    }
                    return maxDir;
                case TreeGraphLayoutAlgoDirection.LeftToRight:
                    return 0;
                case TreeGraphLayoutAlgoDirection.BottomToTop:
                    return 1;
                case TreeGraphLayoutAlgoDirection.RightToLeft:
                    return 2;
                default:
                    return 3;
            }
        }

        private int GetEdgeType(Vertex v1, Vertex v2)
        {
            return GeometryUtilities.GetRectangleAngleInDegrees(GeometryUtilities.ConvertToDegrees(-(v2.Point - v1.Point).Angle)) / 90;
        }

        private void TopSortDfs(int u)
        {
            topSortWas[u] = true;
            foreach (Vertex v in vl[u].OutgoingEdges)
            {
                if (!isFakeEdge[u, v.Num] && !topSortWas[v.Num])
                {
                    TopSortDfs(v.Num);
                }
            }

            topSort[topSortPointer--] = u;
        }

        private void DeleteCycles(Vector2D dir)
        {
            curColor = 0;
            color = new int[n];
            List<Tuple<Vertex, Vertex>> fakeEdges = new List<Tuple<Vertex, Vertex>>();
            fakeEdges.AddRange(el);
            // Loops over a copy because el shrinks inside the loop. Only edges whose projection on
            // dir is zero or negative are candidates, and one is dropped only if its target
            // already reaches its source through el, so it closes a cycle. Every cycle has such an
            // edge, since projections around a cycle sum to zero, and the first one met still
            // closes it, so el ends acyclic.
            foreach (var edge in fakeEdges)
            {
                if ((edge.Item2.Point - edge.Item1.Point) * dir <= 0)
                {
                    // A fresh colour per query marks visited vertices without clearing the color
                    // array.
                    curColor++;
                    if (Achievable(edge.Item2, edge.Item1))
                    {
                        el.Remove(edge);
                        isFakeEdge[edge.Item1.Num, edge.Item2.Num] = true;
                    }
                }
            }
        }

        private bool Achievable(Vertex u, Vertex v)
        {
            if (u == v)
            {
                return true;
            }

            color[u.Num] = curColor;
            foreach (var edge in el)
            {
                if (edge.Item1 == u && color[edge.Item2.Num] != curColor && Achievable(edge.Item2, v))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
