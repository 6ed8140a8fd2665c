/*
 * Lays out a Graph radially. A center vertex, or the cycle through it, forms the first ring, and
 * each other vertex goes on the ring one step outside the first placed neighbour found for it.
 * Rings are built from the inside out around the mean of the current vertex points, each ring's
 * radius starting beyond the previous one. Vertices on a ring are ordered to sit near their
 * parent's angle and next to their neighbours, then spread at equal angles.
 */
namespace Belrelio.Drawing.Connections
{
    internal class RadialGraphLayoutAlgoArgs : GraphLayoutAlgoArgs
    {
        /// <summary>
        /// Scales the ring radius computed from the summed vertex sizes; the default is 2.0.
        /// </summary>
        public double RadiusMultiplier { get; set; }
        public RadialGraphLayoutAlgoArgs(double radiusMultiplier)
            : base()
        {
            this.RadiusMultiplier = radiusMultiplier;
        }
    }

    internal class RadialGraphLayoutAlgo : AbstractGraphLayoutAlgo<RadialGraphLayoutAlgoArgs>
    {
		/// <summary>
		/// Floor for the largest vertex radius on a ring, so rings stay at least this far apart.
		/// </summary>
		private const int MinDeltaRadius = 40;
		
        private Graph graph;
		private System.Collections.Generic.List<Vertex> vl;
		
		private int n;
        /// <summary>
        /// Per-vertex state indexed by Vertex.Num: parent is the neighbour on the inner ring (-1
        /// for none), level is the ring number from 1, and color is nonzero once the vertex is
        /// placed. order is scratch space for BuildCircle, and angle keeps each vertex's ring angle
        /// so the next ring can read its parents' angles.
        /// </summary>
        private int[] parent, level, color, order;
        private double[] angle;
				
        public override RadialGraphLayoutAlgoArgs GetDefaultArgs(Graph graph)
        {
            return new RadialGraphLayoutAlgoArgs(2.0);
        }
		
        public override void ParameterizedLayout(Graph graph, RadialGraphLayoutAlgoArgs args)
        {
            this.graph = graph;
			this.vl = graph.VertexList;
			this.n = graph.VertexCount;

			this.parent = new int[n];
			this.level = new int[n];
			this.color = new int[n];
            this.angle = new double[n];
            this.order = new int[n];

			for (int i = 0; i < n; ++i)
				this.parent[i] = -1;
			
			Vertex center = graph.CalcCenterVertex();
            if (center == null)
            {
                // Reached only with an empty graph, so nothing is painted.
                this.Paint(u => true, 1, 1);
            }
            else
            {
                // With a cycle through the center, the whole cycle forms ring 1; otherwise only
                // the center does.
                var cycle = graph.FindCycle(center.Num);

                if (cycle == null)
                    this.level[center.Num] = this.color[center.Num] = 1;
                else
                {
                    this.Paint(u=>cycle.IndexOf(u) != -1, 1, 1);
                }
            }
			int h = 1;
			// Each round h places every unplaced vertex that has a neighbour on an earlier ring at
			// level h. A vertex placed in this round cannot be a parent for another vertex in the
			// same round, so each round adds exactly one ring.
			while (true)
			{
				h++;

				int processed = 0;
                int arrangedInLayer = 0;
				
				for (int i = 0; i < n; ++i)
				{
					if (this.color[i] == 0)
					{
						processed++;
						foreach (Vertex who in vl[i].Edges)
							if (this.color[who.Num] != 0 && this.level[who.Num] < h)
							{
                                arrangedInLayer++;
                                this.color[i] = 1;
								this.level[i] = h;
								this.parent[i] = who.Num;
								break;
							}
					}
				}
				// No vertex was left unplaced, so round h added nothing and h falls back to the
				// last real ring.
				if (processed == 0)
				{
					--h;
					break;
				}

				// Vertices remain but none touches a placed one, as in another component; they all
				// share the outermost ring h and have no parent.
				if (arrangedInLayer == 0)
				{
					this.Paint(u=>this.color[u] == 0, h, 1);
					break;
				}
			}

            Vector2D layoutCenter = graph.CalcCenterPoint();
            double r = 0.0;
			// Each ring's start radius is the value returned for the ring inside it.
			for (int i = 1; i <= h; ++i)
			{
			    int pLevel = i;
				r = this.BuildCircle(u =>  this.level[u] == pLevel, layoutCenter, args, r);
			}
		}

		private void Paint(System.Predicate<int> set, int newLevel, int newColor)
		{
			for (int i = 0; i < n; ++i)
				if (set(i))
				{
					this.level[i] = newLevel;
					this.color[i] = newColor;
				}
		}

		/// <summary>
		/// Returns the absolute angle between two directions, in the range 0 to π; for example, 0
		/// and 3π/2 give π/2.
		/// </summary>
		private static double AngleDiff(double angle1, double angle2)
		{
			return System.Math.Acos(System.Math.Cos(angle1 - angle2));
		}

		private double BuildCircle(System.Predicate<int> set, Vector2D center, RadialGraphLayoutAlgoArgs args, double minR = 0.0)
		{
			int cnt = 0;

			for (int i = 0; i < this.vl.Count; ++i)
				if (set(i))
					this.order[cnt++] = i;
			
			double r = 0.0;
			double maxVertexR = MinDeltaRadius;

			for (int i = 0; i < cnt; ++i)
			{
				r += this.vl[this.order[i]].R;
			    maxVertexR = System.Math.Max(maxVertexR, vl[this.order[i]].R);
			}

			// For example, three vertices of R 30 with multiplier 2 give 90 × 0.4 = 36, which is
			// raised to 0 + 40 = 40 on the first ring.
			r *= 0.2 * args.RadiusMultiplier;
			r = System.Math.Max(r, minR + maxVertexR);
            // A lone vertex on the first ring sits exactly at the center.
            if (System.Math.Abs(minR) < 1e-09)
            {
                if (cnt == 1)
                    r = 0.0;
            }

			// At least three sweeps of pairwise swaps run: two vertices trade slots when that
			// lowers their summed angular distance to their parents' angles, and vertices without
			// a parent are not moved here.
			for (int j = 0; j < System.Math.Max(3, cnt / 10); ++j)
			{
				for (int i = 0; i < cnt; ++i)
				{
					if (this.parent[this.order[i]] == -1) continue;
					for (int k = i + 1; k < cnt; ++k)
					{
						if (this.parent[this.order[k]] == -1) continue;

						double ang1 = AngleDiff(this.angle[this.parent[this.order[i]]], 2.0 * System.Math.PI / cnt * i)
							+ AngleDiff(this.angle[this.parent[this.order[k]]], 2.0 * System.Math.PI / cnt * k);

						double ang2 = AngleDiff(this.angle[this.parent[this.order[k]]], 2.0 * System.Math.PI / cnt * i)
							+ AngleDiff(this.angle[this.parent[this.order[i]]], 2.0 * System.Math.PI / cnt * k);

						if (ang2 < ang1)
						{
							int q = this.order[i];
							this.order[i] = this.order[k];
							this.order[k] = q;
						}
					}
				}
			}

			// Next, each slot's following slot is filled, where possible, by a vertex adjacent to
			// it, searching forward around the ring; this can undo some of the parent-angle
			// ordering.
			for (int i = 0; i < cnt; ++i)
			{
				int j = (i + 1) % cnt;
				if (!this.vl[this.order[i]].HasEdge(this.order[j]))
				{
					int nxt = (i + 2) % cnt;
					while(nxt != i)
					{
						if (this.vl[this.order[i]].HasEdge(this.order[nxt]))
						{
							int q = this.order[j];
							this.order[j] = this.order[nxt];
							this.order[nxt] = q;
							break;
						}
						nxt = (nxt + 1) % cnt;
					}
				}
			}

			Vector2D radiusVector = new Vector2D(r, 0.0);
			for (int i = 0; i < cnt; ++i)
			{
				// Slots are spread evenly from angle 0, and the stored angle is what the next
				// ring's swaps compare against.
				angle[this.order[i]] = 2.0 * System.Math.PI / cnt * i;
				this.graph.VertexList[this.order[i]].Point = center + radiusVector.Rotate(angle[this.order[i]]);
			}
			// The next ring must start beyond this radius plus the largest vertex here, for
			// example 40 + 40 = 80.
			return r + maxVertexR;
		}


    }
}
