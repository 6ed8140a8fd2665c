/*
 * Places each tree of the graph in topological order and packs the trees one after another along
 * the second axis. Build lays out a node's children beside it, two per column. After the two
 * children of a column are placed, the next column starts past the subtree rectangle built so far.
 * rects holds each subtree's bounding box, and rectUnion holds the box of all the trees placed so
 * far, which decides where the next tree begins.
 */
#region ">> [ Using namespaces ]"
using System;
using System.Linq;
using Belrelio;

#endregion

namespace Belrelio.Drawing.Connections
{
	internal class CompactTreeGraphLayoutAlgoArgs : TreeGraphLayoutAlgoArgs
	{
		public CompactTreeGraphLayoutAlgoArgs(
			TreeGraphLayoutAlgoDirection direction, double mainDirectionIndent, double secondDirectionIndent) 
			: base(direction, mainDirectionIndent, secondDirectionIndent)
		{
		}
	}

	internal class CompactTreeGraphLayoutAlgo : TreeGraphLayoutAlgo<CompactTreeGraphLayoutAlgoArgs>
	{
		private bool[] was;
		private Rectangle2D[] rects;
		private Rectangle2D rectUnion;
#region ">> [ InnerLayout ]"
		public override void InnerLayout(Graph graph, 
			CompactTreeGraphLayoutAlgoArgs args)
		{
			was = new bool[n];
			rects = new Rectangle2D[n];
			rectUnion = Rectangle2D.Empty;

			// DeepResort is called before the loop reads topSort.
			DeepResort();

			bool anyTree = false;
			for (int i = 0; i < n; i++)
			{
				if (!was[topSort[i]])
				{
					var pos = FindFreePosition();
					// Every tree after the first is moved past the previous trees by half its root
					// size plus SecondDirectionIndent.
					if (anyTree)
					{
						pos = new Vector2D(direction, pos[direction],
							pos[direction2] + vl[topSort[i]].Size[direction2] / 2.0 + args.SecondDirectionIndent);
					}
					vl[topSort[i]].Point = pos;
					Build(topSort[i], args);

					rectUnion |= rects[topSort[i]];
					anyTree = true;
				}
			}
		} 

		/// <summary>
		/// Marks u as visited, starts its box from its own bounds and places the children on the
		/// next layer. x is the main-axis edge where the children start: a root at 0 with size 40
		/// and MainDirectionIndent 20 gives x = 40, and a child of size 30 is then centered at 55.
		/// cy is the running second-axis edge.
		/// </summary>
		private void Build(int u, CompactTreeGraphLayoutAlgoArgs args)
		{
			was[u] = true;
			rects[u] = new Rectangle2D(vl[u].Point - vl[u].Size / 2.0, vl[u].Size);

			double x = vl[u].Point[direction] +
				directionSign * (vl[u].Size[direction] / 2.0 + args.MainDirectionIndent);
			double minY = vl[u].Point[direction2] + direction2Sign * (vl[u].Size[direction2] / 2.0);
			double cy = minY;

			int j = 0;
			foreach (var next in vl[u].OutgoingEdges)
			{
				if (!isFakeEdge[u, next.Num])
				{
					next.Point = new Vector2D(direction,
						x + directionSign * next.Size[direction] / 2.0,
						cy + direction2Sign * next.Size[direction2] / 2.0);

					Build(next.Num, args);

					rects[u] |= rects[next.Num];

					// Moves down the column by the whole child subtree, not just the child, so
					// that sibling subtrees don't overlap.
					cy += direction2Sign * (rects[next.Num].Size[direction2] + args.SecondDirectionIndent);
					j++;

					// After every second child, the next pair starts a new column past the far
					// edge of the subtree box built so far.
					if (j % 2 == 0)
					{
						cy = minY;
						var r1 = rects[u].TopLeft[direction];
						var r2 = rects[u].BottomRight[direction];

						var r = directionSign > 0 ? Math.Max(r1, r2) : Math.Min(r1, r2);
						x = r + directionSign * args.MainDirectionIndent;

					}
				}
			}
		}

		/// <summary>
		/// Returns main-axis 0 and the second-axis bottom-right of all the trees placed so far. For
		/// the first tree it is the bottom-right of Rectangle2D.Empty.
		/// </summary>
		private Vector2D FindFreePosition()
		{            
			return new Vector2D(direction, 0.0, rectUnion.BottomRight[direction2]);
		}
#endregion ">> [ InnerLayout ]"
#region ">> [ Default parameter method ]"
		/// <summary>
		/// Defaults to a top-to-bottom tree, DefaultIndent between layers and 20 between siblings.
		/// </summary>
		public override CompactTreeGraphLayoutAlgoArgs GetDefaultArgs(Graph graph)
		{
			return new CompactTreeGraphLayoutAlgoArgs(
				TreeGraphLayoutAlgoDirection.TopToBottom,
				GraphLayoutAlgoArgs.DefaultIndent, 20.0);
		}
#endregion ">> [ Default parameter method ]"
	}
}
