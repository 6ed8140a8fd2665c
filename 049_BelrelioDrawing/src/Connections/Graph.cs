/*
 * Builds undirected and directed views of drawing shapes for the layout algorithms. Non-connection
 * shapes become vertices numbered by position, connections with both ends attached to vertices
 * become edges, and Weight stores shortest hop counts between every pair. Layouts set each
 * Vertex.Point, and Apply moves each shape so its bounding-box centre lands there.
 * CalcCenterVertex reads Weight, and FindCycle reads the undirected edge lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing.Connections
{
    class Graph
    {
        public List<Vertex> VertexList { get; set; } // List of all vertices
        public List<Tuple<Vertex, Vertex>> EdgeList { get; set; }
        public int[,] Weight { get; set; } 
        public int VertexCount
        {
            get
            {
                if (VertexList!= null)
                {
                    return VertexList.Count;
                }

                return 0;
            }
        }
        private Dictionary<IDrawingElement, Vertex> vertexMap;

        public Graph(IEnumerable<IDrawingElement> shapes)
        {
            Initial(shapes);
        }

        /// <summary>
        /// Rebuilds everything from scratch. shapes is enumerated twice, once for vertices and once
        /// for edges, so both passes must see the same elements.
        /// </summary>
        public void Initial(IEnumerable<IDrawingElement> shapes)
        {
            VertexList = new List<Vertex>();
            vertexMap = new Dictionary<IDrawingElement, Vertex>();
            EdgeList = new List<Tuple<Vertex, Vertex>>();

            foreach (var shape in shapes)
            {
                // Connections never become vertices. Layout elements marked Ignore are skipped
                // too, so their connections later fail the vertexMap check and add no edge.
                if (shape is ISupportConnectionLayout)
                {
                    continue;
                }
                var ile = shape as ILayoutElement;
                if (ile != null && ile.LayoutElementIgnoreKind == LayoutElementIgnoreKind.Ignore)
                {
                    continue;
                }
                // Num equals the vertex's index in VertexList; Weight and FindCycle index by it.
                var vertex = new Vertex(shape, VertexList.Count);
                VertexList.Add(vertex);
                vertexMap[shape] = vertex;
            }

            foreach (var shape in shapes)
            {
                var connection = shape as ISupportConnectionLayout;
                if (connection != null)
                {
                    var startConnector = connection.StartPort.GetConnector();
                    var endConnector = connection.EndPort.GetConnector();

                    if (startConnector != null && endConnector != null)
                    {
                        var startShape = (IDrawingElement)startConnector.Master;
                        var endShape = (IDrawingElement)endConnector.Master;
                        if (vertexMap.ContainsKey(startShape) && vertexMap.ContainsKey(endShape))
                        {
                            EdgeList.Add(new Tuple<Vertex, Vertex>(vertexMap[startShape],vertexMap[endShape]));
                        }
                    }

                }
            }



            int n = VertexList.Count;
            // 5n stands for unreachable: a real path has at most n - 1 hops, and two unreachable
            // entries sum to 10n, so min keeps 5n for disconnected pairs.
            int noWay = n * 5;
            Weight = new int[n, n];
            for (int i = 0; i < n; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    Weight[i, j] = (i == j) ? 0 : noWay;
                }
            }

            foreach (var edge in EdgeList)
            {
                var v1 = edge.Item1;
                var v2 = edge.Item2;
                // Each connection adds an undirected neighbour on both sides and a directed
                // outgoing and incoming entry; a repeated connection adds repeated entries.
                v1.Edges.Add(v2);
                v2.Edges.Add(v1);

                v1.OutgoingEdges.Add(v2);
                v2.IncomingEdges.Add(v1);

                Weight[v2.Num, v1.Num] = Weight[v1.Num, v2.Num] = 1;
            }

            // Floyd-Warshall with the intermediate vertex i in the outer loop. For a chain a-b-c,
            // Weight[a, c] drops from 5n to 2 when i is b. Takes n cubed steps.
            for (int i = 0; i < n; i++) for (int j = 0; j < n; j++) for (int k = 0; k < n; k++)
                        Weight[j, k] = Math.Min(Weight[j, k], Weight[j, i] + Weight[i, k]);

        }

        /// <summary>
        /// Moves each vertex shape by the gap between its current bounding-box centre and its
        /// vertex point; shapes with no vertex or no transformer stay put.
        /// </summary>
        public void Apply(IEnumerable<IDrawingElement> shapes, IContainer container)
        {
                foreach (var shape in shapes)
                {
                    if (vertexMap.ContainsKey(shape))
                    {
                        var vertex = vertexMap[shape];
                        var transform = container.Resolve<ITransformer>(shape);
                        if (transform != null)
                        {
                            var bb = shape.GetBoundingBox();
                            var centerOfShape = bb.Center;
                            var centerOfVertex = vertex.Point;
                            transform.Move(centerOfVertex - centerOfShape);
                        }
                    }
                }
        }

        /// <summary>
        /// Mean of all vertex points, or Vector2D.Empty when there are no vertices.
        /// </summary>
        public Vector2D CalcCenterPoint()
        {
            if (VertexList == null || VertexList.Count == 0)
            {
                return Vector2D.Empty;
            }

            Vector2D s = Vector2D.Empty;

            foreach (var v in VertexList)
            {
                s += v.Point;
            }

            return s / VertexList.Count;
        }

        /// <summary>
        /// Picks the vertex whose longest hop distance to any reachable vertex is smallest.
        /// Distances of n or more, the unreachable marker, are ignored, and vertices that reach
        /// nothing are skipped. For a chain a-b-c the maxima are 2, 1, 2, so b is returned. When no
        /// vertex has an edge, the first vertex is returned.
        /// </summary>
        public Vertex CalcCenterVertex()
        {
            if (VertexCount == 0)
            {
                return null;
            }

            int n = VertexCount;
            int min2 = n;
            int[] min = new int[n];

            for (int i = 0; i < n; i++)
            {
                min[i] = 0;
                for (int j = 0; j < n; j++)
                {
                    if (Weight[i, j] < n)
                    {
                        min[i] = Math.Max(min[i], Weight[i, j]);
                    }
                }
                if (min[i] > 0)
                {
                    min2 = Math.Min(min2, min[i]);
                }
            }

            for (int i = 0; i < n; i++)
            {
                if (min2 == min[i])
                {
                    return VertexList[i];
                }
            }
            return VertexList[0];

        }

        /// <summary>
        /// Depth-first search over undirected edges from v. It stops at the first edge back to v
        /// from a vertex whose parent is not v, so a direct neighbour of v cannot close a cycle by
        /// returning along the edge it came from. The list starts at that vertex and gains each
        /// ancestor as the recursion unwinds, ending with v: a triangle searched v, a, b gives [b,
        /// a, v]. Returns null when no cycle through v is found.
        /// </summary>
        public List<int> FindCycle(int v)
        {
            int n = VertexCount;
            bool[] was = new bool[n];

            List<int> cycle = null;

            Action<int, int> dfs = null;
            
             dfs = (p, u) =>
            {
                was[u] = true;

                foreach (var v1 in VertexList[u].Edges)
                {
                    int v2 = v1.Num;
                    if (!was[v2])
                    {
                        dfs(u, v2);

                        if (cycle != null)
                        {
                            cycle.Add(u);
                            return;
                        }
                    }
                    else if (v2 == v && p != v)
                    {
                        cycle = new List<int>() { u };
                        return;
                    }
                }
            };

            dfs(-1, v);

            return cycle;
        }

    }
}
