/*
 * Lays vertices out on an integer grid built from their current positions, then turns grid columns
 * and rows back into real coordinates. ParameterizedLayout takes rows top-down: it seeds each row
 * with the highest unvisited vertex and extends it left and right along vertically overlapping
 * neighbours, using FindUpper, FindLeft and FindRight. Every row after the first is shifted
 * sideways by CorrectTrueOffset, and Stir then nudges single cells. The shared fields was, n, vl
 * and net are reset at the start of each layout call and read by the helper methods, so one
 * instance runs one layout at a time. Finally, columns and rows are spaced outward from the vertex
 * nearest the graph center.
 */
#region ">> [ Using namespaces ]"
using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio;

#endregion

namespace Belrelio.Drawing.Connections
{
	internal class AlignmentGraphLayoutAlgo:
		AbstractGraphLayoutAlgo<AlignmentGraphLayoutAlgoArgs>
	{
		/// <summary>
		/// Marks vertices already placed on the grid, by index into vl, so no vertex is picked
		/// twice.
		/// </summary>
		private bool[] was;
		private int n;
		private List<Vertex> vl;
		private ElementRectangleNet net;

		#region ">> [ First ideation function ]"
		/// <summary>
		/// Returns the index of the unvisited vertex with the smallest Y, or -1 when every vertex
		/// is placed. On ties the first index found is kept, because an equal Y is skipped.
		/// </summary>
		private int FindUpper()
		{
			int res = -1;
			for (int i = 0; i < n; i++)
			{
				if (was[i])
				{
					continue;
				}

				if (res != -1)
				{
					if (vl[res].Point.Y <= vl[i].Point.Y)
					{
						continue;
					}
				}
                
				res = i;
			}
			return res;
		}

		/// <summary>
		/// Returns the nearest unvisited vertex strictly left of cur whose center lies within the
		/// mean of the two heights vertically, or -1 if there is none. For example, heights 20 and
		/// 40 allow a Y gap below 30.
		/// </summary>
		private int FindLeft(int cur)
		{
			int res = -1;
			double res_dist = Double.MaxValue;
			for (int i = 0; i < n; i++)
			{
				if (was[i])
				{
					continue;
				}

				if (vl[i].Point.X >= vl[cur].Point.X)
				{
					continue;
				}

                if (Math.Abs(vl[i].Point.Y - vl[cur].Point.Y) >=
					(vl[i].Height + vl[cur].Height) / 2.0)
				{
					continue;
				}

				double dist = vl[cur].Point.X - vl[i].Point.X;

				if (res == -1 || dist < res_dist)
				{
					res_dist = dist;
					res = i;
				}
			}
			return res;
		}

		/// <summary>
		/// Mirror of FindLeft: returns the nearest unvisited, vertically overlapping vertex
		/// strictly to the right of cur, or -1.
		/// </summary>
		private int FindRight(int cur)
		{
			int res = -1;
			double res_dist = Double.MaxValue;
			for (int i = 0; i < n; i++)
			{
				if (was[i])
				{
					continue;
				}

				if (vl[i].Point.X <= vl[cur].Point.X)
				{
					continue;
				}

				if (Math.Abs(vl[i].Point.Y - vl[cur].Point.Y) >=
					(vl[i].Height + vl[cur].Height) / 2.0)
				{
					continue;
				}

				double dist = vl[i].Point.X - vl[cur].Point.X;

				if (res == -1 || dist < res_dist)
				{
					res_dist = dist;
					res = i;
				}
			}
			return res;
		}

		/// <summary>
		/// Returns the grid X of the already placed vertex whose real X is closest to the given
		/// vertex. This lets a new row start under the matching column. If nothing is placed yet,
		/// it returns 0.
		/// </summary>
		private int FindXNear(Vertex vertex)
		{
			int res = 0;
			double res_dist = Double.PositiveInfinity;
			foreach (var pair in net.ObjectToPosition)
			{
				double dist = Math.Abs(pair.Key.Point.X - vertex.Point.X);
				if (dist < res_dist)
				{
					res_dist = dist;
					res = pair.Value.X;
				}
			}
			return res;
		}
		#endregion

		#region ">> [ Second ideation function ]"
		/// <summary>
		/// Integer grid cell. The Direction indexer maps Horizontal to X and every other value to
		/// Y, so that callers can treat both axes with one piece of code.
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

			public int this[Direction d]
			{
				get
				{
					return d == Direction.Horizontal ? X : Y;
				}
				set
				{
					if (d == Direction.Horizontal)
					{
						X = value;
					}
					else
					{
						Y = value;
					}
				}
			}

			public override bool Equals(object obj)
			{
				if (ReferenceEquals(null, obj))
				{
					return false;
				}
				if (obj.GetType() != typeof(Position))
				{
					return false;
				}
				return Equals((Position)obj);
			}

			public override int GetHashCode()
			{
				unchecked
				{
					// The multiplication may overflow, and unchecked lets it wrap instead of
					// throwing.
					return (X * 397) ^ Y;
				}
			}

			public bool Equals(Position other)
			{
				return other.X == X && other.Y == Y;
			}
		}

		/// <summary>
		/// Two-way map between vertices and grid cells. It also keeps bounds that start at 0 and
		/// only ever grow on Put, because Remove never shrinks them; the layout sizes its
		/// coordinate arrays from these bounds.
		/// </summary>
		private class ElementRectangleNet
		{
			public Dictionary<Vertex, Position> ObjectToPosition { get; set; }
			public Dictionary<Position, Vertex> PositionToObject { get; set; }
			public int Left { get; private set; }
			public int Right { get; private set; }
			public int Top { get; private set; }
			public int Bottom { get; private set; }
			public AlignmentGraphLayoutAlgoArgs Args { get; private set; }
			public ElementRectangleNet(AlignmentGraphLayoutAlgoArgs args)
			{
				ObjectToPosition = new Dictionary<Vertex, Position>();
				PositionToObject = new Dictionary<Position, Vertex>();

				Left = Right = Top = Bottom = 0;
				Args = args;
			}

			/// <summary>
			/// Overwrites both maps without checking, so a caller must make sure the cell is free.
			/// Otherwise PositionToObject loses the vertex that was there before.
			/// </summary>
			public void Put(Vertex putVertex, Position position)
			{
				Put(putVertex, position.X, position.Y);
			}

			public void Put(Vertex putVertex, int x, int y)
			{
				var position = new Position(x, y);
				ObjectToPosition[putVertex] = position;
				PositionToObject[position] = putVertex;

				Left = Math.Min(Left, x);
				Right = Math.Max(Right, x);
				Top = Math.Min(Top, y);
				Bottom = Math.Max(Bottom, y);
			}

			public void Remove(Vertex popVertex)
			{
				if (!ObjectToPosition.ContainsKey(popVertex))
				{
					throw new Exception();
				}

				var position = ObjectToPosition[popVertex];
				ObjectToPosition.Remove(popVertex);
				PositionToObject.Remove(position);
			} 

			/// <summary>
			/// Places putVertex at an offset from originalVertex. It throws if originalVertex is
			/// not placed or if the target cell is taken.
			/// </summary>
			public void PutNear(Vertex originalVertex, 
				Vertex putVertex, Position dist)
			{
				if (!ObjectToPosition.ContainsKey(originalVertex))
				{
					throw new Exception();
				}

				var position = ObjectToPosition[originalVertex];
				var newPosition = new Position(position.X + dist.X, 
					position.Y + dist.Y);

				if (PositionToObject.ContainsKey(newPosition))
				{
					throw new Exception();
				}
                
				Put(putVertex, newPosition);
			}

			public void PutLeft(Vertex originalVertex, Vertex putVertex)
			{
				PutNear(originalVertex, putVertex,
					new Position(-Args.Step, 0));
			}

			public void PutRight(Vertex originalVertex, Vertex putVertex)
			{
				PutNear(originalVertex, putVertex,
					new Position(Args.Step, 0));
			}

			public Vertex GetVertexOrNull(Position p)
			{
				if (PositionToObject.ContainsKey(p))
				{
					return PositionToObject[p];
				}
				return null;
			}

			/// <summary>
			/// Moves the whole row at yLevel by one grid unit at a time, as long as this lowers the
			/// absolute summed DiffBalance between the row's vertices and all other vertices. It
			/// stops when neither a shift of -1 nor +1 beats staying put.
			/// </summary>
			public void CorrectTrueOffset(int yLevel)
			{
				List<Vertex> other = new List<Vertex>();
				List<Vertex> cur = new List<Vertex>();

				foreach (var pair in ObjectToPosition)
				{
					var position = pair.Value;
					if (position.Y == yLevel)
					{
						cur.Add(pair.Key);
					}
					else
					{
						other.Add(pair.Key);
					}
				}

				while (true)
				{
					double c_diff = 0.0, c_diff_left = 0.0, c_diff_right = 0.0;

					foreach (var vertex in other)
					{
						foreach (var currentVertex in cur)
						{
							c_diff += DiffBalance(vertex, currentVertex, 0, Direction.Horizontal);
							c_diff_left += DiffBalance(vertex, currentVertex, -1, Direction.Horizontal);
							c_diff_right += DiffBalance(vertex, currentVertex, 1, Direction.Horizontal);
						}
					}

					if (Math.Abs(c_diff_left) >= Math.Abs(c_diff) &&
						Math.Abs(c_diff_right) >= Math.Abs(c_diff))
					{
						break;
					}
					
					// Picks the side with the smaller imbalance; a tie goes to +1.
					int s = Math.Abs(c_diff_left) < Math.Abs(c_diff_right) ? -1 : 1;
					List<Tuple<Vertex, int>> tupleList = new List<Tuple<Vertex, int>>();

					foreach (var currentVertex in cur)
					{
						tupleList.Add(new Tuple<Vertex, int>(currentVertex, ObjectToPosition[currentVertex].X + s));
					}

					// All of the row is removed before any vertex is put back. Moving vertices one
					// at a time could land one on a neighbour's old cell, and the neighbour's
					// later Remove would then erase that new mapping.
					foreach (var currentVertex in cur)
					{
						Remove(currentVertex);
					}

					foreach (var tuple in tupleList)
					{
						Put(tuple.Item1, tuple.Item2, yLevel);
					}
				}
			}

			/// <summary>
			/// Scores how well the grid order of c against p, with c offset by add, matches their
			/// real order along dir. If their real boxes overlap on that axis, the score is b -
			/// 2·Indent·a. If they are apart, the score is b when the grid and real signs differ
			/// and 0 when they agree. Callers minimize the absolute sum.
			/// </summary>
			private double DiffBalance(Vertex p, Vertex c, int add, Direction dir)
			{
				int a = ObjectToPosition[c][dir] - ObjectToPosition[p][dir] + add;
                
				var b = c.Point[dir] - p.Point[dir];
				if (Math.Abs(b) < (c.Size[dir] + p.Size[dir]) / 2.0)
				{
					return -a * Args.Indent[dir] * 2.0 + b;
				}
				else
				{
					if (Math.Sign(a) != Math.Sign(b))
					{
						return b;
					}
					return 0.0;
				}

			}

			/// <summary>
			/// Sums the pair score of c against every other placed vertex.
			/// </summary>
			private double DiffBalance(Vertex c, int add, Direction dir)
			{
				double res = 0.0;
				foreach (var pair in PositionToObject)
				{
					if (!ReferenceEquals(pair.Value, c))
					{
						res += DiffBalance(pair.Value, c, add, dir);
					}
				}
				return res;
			}

			private bool FreeSpace(Position p)
			{
				return !PositionToObject.ContainsKey(p);
			}

			/// <summary>
			/// Repeats passes over all vertices until a pass moves none. For each vertex only the
			/// first free neighbour cell is tried, in the order left, right, up, down. The vertex
			/// moves there if its absolute balance against all others drops.
			/// </summary>
			public void Stir()
			{
				bool again = true;
				List<Vertex> vertexes = ObjectToPosition.Select(pair => pair.Key).ToList();
				while (again)
				{
					again = false;

					foreach (var v in vertexes)
					{
						var pos = ObjectToPosition[v];

						var left = new Position(pos.X - 1, pos.Y);
						var right = new Position(pos.X + 1, pos.Y);
						var up = new Position(pos.X, pos.Y - 1);
						var down = new Position(pos.X, pos.Y + 1);

						if (FreeSpace(left))
						{
							if (Math.Abs(DiffBalance(v, 0, Direction.Horizontal)) >
								Math.Abs(DiffBalance(v, -1, Direction.Horizontal)))
							{
								Remove(v);
								Put(v, left);
								again = true;
							}
						}
						else if (FreeSpace(right))
						{
							if (Math.Abs(DiffBalance(v, 0, Direction.Horizontal)) >
								Math.Abs(DiffBalance(v, 1, Direction.Horizontal)))
							{
								Remove(v);
								Put(v, right);
								again = true;
							}
						}
						else if (FreeSpace(up))
						{
							if (Math.Abs(DiffBalance(v, 0, Direction.Vertical)) >
								Math.Abs(DiffBalance(v, -1, Direction.Vertical)))
							{
								Remove(v);
								Put(v, up);
								again = true;
							}
						}
						else if (FreeSpace(down))
						{
							if (Math.Abs(DiffBalance(v, 0, Direction.Vertical)) >
								Math.Abs(DiffBalance(v, 1, Direction.Vertical)))
							{
								Remove(v);
								Put(v, down);
								again = true;
							}
						}
					}
				}
			} 
		}

		#endregion

		#region ">> [ Algorithm implementation ]"
		/// <summary>
		/// Builds default arguments with two indent values of twice DefaultIndent and 4 as the
		/// third argument.
		/// </summary>
		public override AlignmentGraphLayoutAlgoArgs GetDefaultArgs(Graph graph)
		{
			return new AlignmentGraphLayoutAlgoArgs(
				GraphLayoutAlgoArgs.DefaultIndent * 2.0,
				GraphLayoutAlgoArgs.DefaultIndent * 2.0, 4);
		}

		public override void ParameterizedLayout(
			Graph graph, AlignmentGraphLayoutAlgoArgs args)
		{
			n = graph.VertexCount;
			vl = graph.VertexList;

			net = new ElementRectangleNet(args);
			was = new bool[graph.VertexCount];

			int y = 0;
			bool skip = true;

			while (true)
			{
				int start = FindUpper();
				if (start == -1)
				{
					break;
				}

				was[start] = true;
				int x = 0;

				// The first row starts at grid X 0; later rows align their seed to the nearest
				// placed column.
				if (skip)
				{
					skip = false;
				}
				else
				{
					x = FindXNear(vl[start]);
				}

				net.Put(vl[start], x, y);

				// Chains leftward from the last vertex placed, not from the seed, so a row can
				// follow vertices that drift vertically, step by step.
				for (int it = start, next = FindLeft(it);
					next != -1; it = next, next = FindLeft(it))
				{
					was[next] = true;
					net.PutLeft(vl[it], vl[next]);
				}

				for (int it = start, next = FindRight(it);
					next != -1; it = next, next = FindRight(it))
				{
					was[next] = true;
					net.PutRight(vl[it], vl[next]);
				}

				// The first row is the reference and is never shifted.
				if (y > 0)
				{
					net.CorrectTrueOffset(y);                
				}

				y += args.Step;
			}

			net.Stir();

			if (n == 0)
			{
				return;
			}

			// Anchors the result: the vertex nearest the graph center keeps its real coordinates,
			// and everything else is spaced from it.
			var center = graph.CalcCenterPoint();

			int minDist = 0;
			for (int i = 0; i < n; i++)
			{
				var dist = (center - vl[i].Point).Length;
				if (dist < (center - vl[minDist].Point).Length)
				{
					minDist = i;
				}
			}

			var cposition = net.ObjectToPosition[vl[minDist]];
			// Real X for each grid column, offset by net.Left. Columns with no vertex get the same
			// X as the last occupied column, so empty grid columns collapse.
			var dArray = new double[net.Right - net.Left + 1];
			dArray[cposition.X - net.Left] = vl[minDist].Point.X;

			int prev = cposition.X;
			for (int i = cposition.X - 1; i >= net.Left; i--)
			{
				double max = 0.0;
				int exist = 0;
				for (int j = net.Top; j <= net.Bottom; j++)
				{
					var currPosition = new Position(prev, j);
					var nextPosition = new Position(i, j);

					var currVertex = net.GetVertexOrNull(currPosition);
					var nextVertex = net.GetVertexOrNull(nextPosition);

					// The gap between two columns is the largest sum of facing half-widths over
					// all rows, enlarged by 1.5 when one of the two cells in a row is empty. For
					// example, widths 40 and 60 side by side give 50, while a lone width 60 gives
					// 45.
					var dcur = (currVertex == null ? 0.0 : currVertex.Width / 2.0) + 
						(nextVertex == null ? 0.0 : nextVertex.Width / 2.0);

					if (currVertex == null || nextVertex == null)
					{
						dcur *= 1.5;
					}

					max = Math.Max(max, dcur);

					if (nextVertex != null)
					{
						exist = 1;
					}
				}

				// exist is 0 for an empty column, so it takes prev's coordinate, and prev stays on
				// the last occupied column.
				dArray[i - net.Left] = dArray[prev - net.Left] - (max + args.XIndent) * exist;

				if (exist != 0)
				{
					prev = i;
				}
			}

			prev = cposition.X;
			for (int i = cposition.X + 1; i <= net.Right; i++)
			{
				double max = 0.0;
				int exist = 0;
				for (int j = net.Top; j <= net.Bottom; j++)
				{
					var currPosition = new Position(prev, j);
					var nextPosition = new Position(i, j);

					var currVertex = net.GetVertexOrNull(currPosition);
					var nextVertex = net.GetVertexOrNull(nextPosition);

					var dcur = (currVertex == null ? 0.0 : currVertex.Width / 2.0) +
						(nextVertex == null ? 0.0 : nextVertex.Width / 2.0);

					if (currVertex == null || nextVertex == null)
					{
						dcur *= 1.5;
					}

					max = Math.Max(max, dcur);

					if (nextVertex != null)
					{
						exist = 1;
					}
				}

				dArray[i - net.Left] = dArray[prev - net.Left] + (max + args.XIndent) * exist;

				if (exist != 0)
				{
					prev = i;
				}
			}

			// Rows are spaced the same way as columns, using heights and YIndent.
			var dyArray = new double[net.Bottom - net.Top + 1];
			dyArray[cposition.Y - net.Top] = vl[minDist].Point.Y;

			prev = cposition.Y;
			for (int i = cposition.Y - 1; i >= net.Top; i--)
			{
				double max = 0.0;
				int exist = 0;
				for (int j = net.Left; j <= net.Right; j++)
				{
					var currPosition = new Position(j, prev);
					var nextPosition = new Position(j, i);

					var currVertex = net.GetVertexOrNull(currPosition);
					var nextVertex = net.GetVertexOrNull(nextPosition);

					var dcur = (currVertex == null ? 0.0 : currVertex.Height / 2.0) +
						(nextVertex == null ? 0.0 : nextVertex.Height / 2.0);

					if (currVertex == null || nextVertex == null)
					{
						dcur *= 1.5;
					}

					max = Math.Max(max, dcur);

					if (nextVertex != null)
					{
						exist = 1;
					}
				}

				dyArray[i - net.Top] = dyArray[prev - net.Top] - (max + args.YIndent) * exist;

				if (exist != 0)
				{
					prev = i;
				}
			}

			prev = cposition.Y;
			for (int i = cposition.Y + 1; i <= net.Bottom; i++)
			{
				double max = 0.0;
				int exist = 0;
				for (int j = net.Left; j <= net.Right; j++)
				{
					var currPosition = new Position(j, prev);
					var nextPosition = new Position(j, i);

					var currVertex = net.GetVertexOrNull(currPosition);
					var nextVertex = net.GetVertexOrNull(nextPosition);

					// Here the half-height sum is taken as is, with no 1.5 factor for an empty
					// cell.
					max = Math.Max(max, (currVertex == null ? 0.0 : currVertex.Height / 2.0) +
						(nextVertex == null ? 0.0 : nextVertex.Height / 2.0));

					if (nextVertex != null)
					{
						exist = 1;
					}
				}

				dyArray[i - net.Top] = dyArray[prev - net.Top] + (max + args.YIndent) * exist;

				if (exist != 0)
				{
					prev = i;
				}
			}

			// Every vertex in vl was placed on the grid by the row loop, so the lookup finds each
			// one.
			foreach (var vertex in vl)
			{
				var garbage = net.ObjectToPosition[vertex];
				vertex.Point = new Vector2D(dArray[garbage.X - net.Left],
					dyArray[garbage.Y - net.Top]);
			}
		}
		#endregion
	}
}
