/*
 * Spreads vertices evenly along one axis while leaving the other coordinate untouched. The layout
 * kind chooses the reference (left, right or center edges, top, bottom or center edges) or a jag
 * mode. The edge and center kinds sort by the reference, keep the first and last reference values,
 * and space everything between them in equal steps. The jag kinds instead make the empty gap
 * between neighbouring boxes equal. Point is treated as the vertex center, so an edge target is
 * turned into a center by adding or subtracting half the size.
 */
#region ">> [ Using namespaces ]"
using System;
using System.Collections.Generic;
using Belrelio;

#endregion

namespace Belrelio.Drawing.Connections
{
	internal class DistributeGraphLayoutAlgoArgs : GraphLayoutAlgoArgs
	{
		public DistributeGraphLayoutAlgoArgs(DistributeGraphLayoutKind layoutKind)
		{
			LayoutKind = layoutKind;
		}

		public DistributeGraphLayoutKind LayoutKind { get; set; }
	}

	internal class DistributeGraphLayoutAlgo : AbstractGraphLayoutAlgo<DistributeGraphLayoutAlgoArgs>
	{
		public override DistributeGraphLayoutAlgoArgs GetDefaultArgs(Graph graph)
		{
			return new DistributeGraphLayoutAlgoArgs(DistributeGraphLayoutKind.HorizontalCenter);
		}

		public override void ParameterizedLayout(Graph graph, DistributeGraphLayoutAlgoArgs args)
		{
			int n = graph.VertexCount;
			// With two or fewer vertices there is nothing between the ends to spread, so positions
			// stay as they are.
			if (n <= 2)
			{
				return;
			}

			// Sorting a copy leaves the graph's own vertex order unchanged.
			List<Vertex> vertices = new List<Vertex>();
			vertices.AddRange(graph.VertexList);

			switch (args.LayoutKind)
			{
				case DistributeGraphLayoutKind.HorizontalLeft:
					{
						vertices.Sort((Vertex a, Vertex b) => Math.Sign(a.Left - b.Left));
						// The step spreads the span evenly. For example, lefts at 0, 10 and 100
						// give a step of 50 and new lefts of 0, 50 and 100.
						double diff = Math.Abs(vertices[0].Left - vertices[n - 1].Left) / (n - 1);

						for (int i = 0; i < n; i++)
						{
							vertices[i].Point = new Vector2D(vertices[0].Left + diff * i + vertices[i].Width / 2.0,
								vertices[i].Point.Y);
						}
						break;
					}
				case DistributeGraphLayoutKind.HorizontalRight:
					{
						vertices.Sort((Vertex a, Vertex b) => Math.Sign(a.Right - b.Right));
						double diff = Math.Abs(vertices[0].Right - vertices[n - 1].Right) / (n - 1);

						for (int i = 0; i < n; i++)
						{
							vertices[i].Point = new Vector2D(vertices[0].Right + diff * i - vertices[i].Width / 2.0,
								vertices[i].Point.Y);
						}
						break;
					}
				case DistributeGraphLayoutKind.HorizontalCenter:
					{
						vertices.Sort((Vertex a, Vertex b) => Math.Sign(a.CenterX - b.CenterX));
						double diff = Math.Abs(vertices[0].CenterX - vertices[n - 1].CenterX) / (n - 1);

						for (int i = 0; i < n; i++)
						{
							vertices[i].Point = new Vector2D(vertices[0].CenterX + diff * i,
								vertices[i].Point.Y);
						}

						break;
					}
				case DistributeGraphLayoutKind.HorizontalJag:
					{
						vertices.Sort((Vertex a, Vertex b) => Math.Sign(a.CenterX - b.CenterX));
						// Adds up the free space between neighbouring boxes, which may be negative
						// where they overlap, and shares it equally. Sum of widths plus gaps is
						// fixed, so the outer edges of the first and last vertices keep their
						// total span.
						double total = 0.0;

						for (int i = 0; i < n - 1; i++)
						{
							total += vertices[i + 1].CenterX - vertices[i].CenterX -
								vertices[i + 1].Width / 2.0 - vertices[i].Width / 2.0;
						}
						double d = total / (n - 1);

						// Starts at 1, so the first vertex stays put. Each vertex is placed from
						// its left neighbour's new position, so the order of the loop matters.
						for (int i = 1; i < n; i++)
						{
							vertices[i].Point = new Vector2D(
								vertices[i - 1].Point.X + vertices[i - 1].Width / 2.0 + d + vertices[i].Width / 2.0,
								vertices[i].Point.Y);
						}
						break;
					}
				case DistributeGraphLayoutKind.VerticalTop:
					{
						vertices.Sort((Vertex a, Vertex b) => Math.Sign(a.Top - b.Top));
						double diff = Math.Abs(vertices[0].Top - vertices[n - 1].Top) / (n - 1);

						for (int i = 0; i < n; i++)
						{
							vertices[i].Point = new Vector2D(vertices[i].Point.X,
								vertices[0].Top + diff * i + vertices[i].Height / 2.0);
						}
						break;
					}
				case DistributeGraphLayoutKind.VerticalBottom:
					{
						vertices.Sort((Vertex a, Vertex b) => Math.Sign(a.Bottom - b.Bottom));
						double diff = Math.Abs(vertices[0].Bottom - vertices[n - 1].Bottom) / (n - 1);

						for (int i = 0; i < n; i++)
						{
							vertices[i].Point = new Vector2D(vertices[i].Point.X,
								vertices[0].Bottom + diff * i - vertices[i].Height / 2.0);
						}

						break;
					}
				case DistributeGraphLayoutKind.VerticalCenter:
					{
						vertices.Sort((Vertex a, Vertex b) => Math.Sign(a.CenterY - b.CenterY));
						double diff = Math.Abs(vertices[0].CenterY - vertices[n - 1].CenterY) / (n - 1);

						for (int i = 0; i < n; i++)
						{
							vertices[i].Point = new Vector2D(vertices[i].Point.X, vertices[0].CenterY + diff * i);
						}

						break;
					}
				case DistributeGraphLayoutKind.VerticalJag:
					{
						// Same as HorizontalJag, but uses Y and heights.
						vertices.Sort((Vertex a, Vertex b) => Math.Sign(a.CenterY - b.CenterY));
						double total = 0.0;

						for (int i = 0; i < n - 1; i++)
						{
							total += vertices[i + 1].CenterY - vertices[i].CenterY -
								vertices[i + 1].Height / 2.0 - vertices[i].Height / 2.0;
						}
						double d = total / (n - 1);

						for (int i = 1; i < n; i++)
						{
							vertices[i].Point = new Vector2D(vertices[i].Point.X,
								vertices[i - 1].Point.Y + vertices[i - 1].Height / 2.0 + d + vertices[i].Height / 2.0);
						}
						break;
					}
			}
		}
	}
}
