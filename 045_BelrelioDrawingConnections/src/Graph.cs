/*
 * Turns drawing elements into an undirected graph for automatic layout. Ordinary shapes become
 * vertices, connection elements whose two ends attach to vertex shapes become edges, and hop
 * distances between every pair of vertices are precomputed. Layout algorithms read the adjacency,
 * the distances and helpers such as CalcCenterVertex and FindCycle, then write each Vertex.Point,
 * and Apply moves the real elements to those points. Initial, which the constructor calls, must
 * run before any other member because it creates the map, the lists and the matrix.
 */
namespace Belrelio.Drawing.Connections
{
    internal class Graph
    {
        /// <summary>
        /// Finds the vertex for an element; Apply uses it to skip elements that are not vertices.
        /// </summary>
        private System.Collections.Generic.Dictionary<IDrawingElement, Connections.Vertex> vertexMap;
        public System.Collections.Generic.List<Vertex> VertexList {get;set;}
		public System.Collections.Generic.List<System.Tuple<Vertex,Vertex>> EdgeList { get; set; }
		
        public int[,] Weight {get;set;}
		public int VertexCount { get { return VertexList != null ? VertexList.Count : 0; } }

        public Graph(System.Collections.Generic.IEnumerable<IDrawingElement> shapes)
        {
			Initial(shapes);
        }

        public void Initial(System.Collections.Generic.IEnumerable<IDrawingElement> shapes)
        {
            this.VertexList = new System.Collections.Generic.List<Vertex>();
            this.vertexMap = new System.Collections.Generic.Dictionary<IDrawingElement, Vertex>();

			foreach (IDrawingElement item in shapes)
			{
				// Connection elements never become vertices; the second pass reads them as edges
				// instead.
				if (item is Connections.ISupportConnectionLayout)
					continue;

				var layoutElement = item as ILayoutElement;

                if (layoutElement != null && layoutElement.LayoutElementIgnoreKind == LayoutElementIgnoreKind.Ignore)
                    continue;

				// A vertex's number equals its index in VertexList, and the Weight rows and
				// columns and FindCycle rely on that.
				var vertex = new Vertex(item, this.VertexList.Count);
				this.VertexList.Add(vertex);
                this.vertexMap[item] = vertex;
			}

            this.EdgeList = new System.Collections.Generic.List<System.Tuple<Vertex,Vertex>>();

			foreach (IDrawingElement item in shapes)
			{
                var iConnection = item as Connections.ISupportConnectionLayout;

                if (iConnection == null)
                    continue;

                var startConnector = Connections.ConnectionHelper.GetConnector(iConnection.StartPort);
                var endConnector = Connections.ConnectionHelper.GetConnector(iConnection.EndPort);

                // A connection with a free end adds no edge.
                if(startConnector == null || endConnector == null)
                    continue;

                var startConnectable = startConnector.Master;
                var endConnectable = endConnector.Master;

                // A connection also adds no edge when an end's owner is not a vertex, for example
                // an ignored shape.
                if (this.vertexMap.ContainsKey(startConnectable) == false || this.vertexMap.ContainsKey(endConnectable) == false)
                    continue;

                var startVertex = this.vertexMap[startConnectable];
                var endVertex = this.vertexMap[endConnectable];

				this.EdgeList.Add(new System.Tuple<Vertex, Vertex>(startVertex, endVertex));
            }

			int VC = this.VertexList.Count;
			// INF stands for unreachable: a shortest path has at most VC-1 hops, so any value of
			// VC or more means no path; with 4 vertices INF is 20.
			int INF = VC * 5;

			this.Weight = new int[VC, VC];
			for (int i = 0; i < VC; ++i)
			{
				for (int j = 0; j < VC; ++j)
					this.Weight[i, j] = i == j ? 0 : INF;
			}

            foreach (var item in this.EdgeList)
            {
                Connections.Vertex startVertex = item.Item1;
                Connections.Vertex endVertex = item.Item2;

				// Edges holds both directions for undirected traversal, while OutgoingEdges and
				// IncomingEdges keep the connection's start-to-end direction; duplicate
				// connections add duplicate entries.
				startVertex.Edges.Add(endVertex);
				endVertex.Edges.Add(startVertex);

				startVertex.OutgoingEdges.Add(endVertex);
				endVertex.IncomingEdges.Add(startVertex);
                // Every edge costs one hop in both directions.
                this.Weight[endVertex.Num, startVertex.Num] = this.Weight[startVertex.Num, endVertex.Num] = 1;
            }
			// Floyd–Warshall relaxation through each intermediate vertex k leaves Weight[i,j] as
			// the fewest hops from i to j, or INF if there is no path.
			for (int k = 0; k < VC; ++k)
			{
				for (int i = 0; i < VC; ++i)
				{
					for(int j=0;j<VC;++j)
						this.Weight[i, j] = System.Math.Min(this.Weight[i,j], this.Weight[i,k] + this.Weight[k,j]);
				}
			}

		}

        /// <summary>
        /// Moves each vertex element by the difference between its vertex Point and its current
        /// bounding-box center; connections and elements without a transformer are left alone.
        /// </summary>
        public void Apply(System.Collections.Generic.IEnumerable<IDrawingElement> shapes, IContainer container)
		{

			foreach (var item in shapes)
			{
                if (this.vertexMap.ContainsKey(item) == false)
                    continue;

                var vertex = this.vertexMap[item];

				var transformer = container.Resolve<ITransformer>(item);
                if(transformer != null)
				{
					var begin = item.GetBoundingBox().Center;
					var end = vertex.Point;
					transformer.Move(end - begin);
				}

			}
		}

		public Vector2D CalcCenterPoint()
		{
			// Returns the mean of the vertex points, or Vector2D.Empty when there are no vertices.
			if (this.VertexList == null || this.VertexList.Count == 0)
				return Vector2D.Empty;

			Vector2D center = Vector2D.Empty;
            foreach (var item in this.VertexList)
            {
                center += item.Point;
            }

			return center / this.VertexList.Count;
		}

		/// <summary>
		/// Picks the vertex with the smallest eccentricity, measured only over reachable vertices.
		/// For example, in a path a-b-c, a and c have 2 and b has 1, so b is returned. Vertices
		/// with no reachable neighbour (maximum 0) are ignored; if every vertex is isolated, no
		/// maximum matches the initial best of VC and the first vertex is returned.
		/// </summary>
		public Vertex CalcCenterVertex()
		{
            if (VertexCount == 0)
                return null;

			int VC = this.VertexCount;

			int best = VC;

			int[] maximums = new int[VC];
			for (int i = 0; i < VC; ++i)
			{
				maximums[i] = 0;
				for (int j = 0; j < VC; ++j)
				{
					if (Weight[i, j] >= VC) continue;
					maximums[i] = System.Math.Max(maximums[i], Weight[i, j]);
				}
                if (maximums[i] > 0)
                {
                    best = System.Math.Min(best, maximums[i]);
                }
			}

			for (int i = 0; i < VC; ++i)
			{
				if (best == maximums[i])
					return this.VertexList[i];
			}

			return this.VertexList[0];
		}

		/// <summary>
		/// Runs a depth-first search from s for a cycle through s, where p is the vertex reached
		/// just before u. It returns the cycle's vertex numbers from the vertex that closes it back
		/// up to s, with s last, or null when no cycle passes through s.
		/// </summary>
		public System.Collections.Generic.List<int> FindCycle(int s)
		{
			bool[] was = null;
			System.Collections.Generic.List<int> cycle = null;
            System.Action<int, int> dfs = null;

            dfs = (p, u) =>
                {
                    was[u] = true;
                    foreach (var item in VertexList[u].Edges)
                    {
                        int x = item.Num;
                        if (was[x] == false)
                        {
                            dfs(u, x);
                            if (cycle != null)
                            {
                                // Unwinding the recursion appends each ancestor, up to and
                                // including s.
                                cycle.Add(u);
                                return;
                            }
                        }
                        else
                            if (x == s && p != s)
                            {
                                // s was reached again from a vertex that is not its direct child,
                                // so the path from u back to s closes a cycle; the p != s test
                                // skips the plain edge from a child straight back to s.
                                cycle = new System.Collections.Generic.List<int>() { u };
                                return;
                            }
                    }
                };

			int VC = this.VertexCount;
			was = new bool[VC];

			cycle = null;
			
            dfs(-1, s);

			return cycle;
		}
    }
}
