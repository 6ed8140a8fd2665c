/*
 * Lays out a graph as a forest of compact trees. Vertices are visited in topSort order after
 * DeepResort, and each one not yet reached by an earlier tree roots a new tree beyond the union of
 * earlier trees along the second direction. Build places children recursively in pairs and grows
 * each subtree's rectangle. InnerLayout merges that rectangle into rectUnion to find the next free
 * spot.
 */
using Belrelio;
using System;
using System.Linq;

namespace Belrelio.Drawing.Connections
{
    class CompactTreeGraphLayoutAlgoArgs : TreeGraphLayoutAlgoArgs
    {
        public CompactTreeGraphLayoutAlgoArgs(TreeGraphLayoutAlgoDirection direction, double mainDirectionIndent, double secondDirectionIndent) 
            : base(direction, mainDirectionIndent, secondDirectionIndent) 
        {
        }
    }
    class CompactTreeGraphLayoutAlgo : TreeGraphLayoutAlgo<CompactTreeGraphLayoutAlgoArgs>
    {
        /// <summary>
        /// Visited flags set by Build; reset on every InnerLayout call.
        /// </summary>
        bool[] was;
        /// <summary>
        /// Bounding rectangle of each vertex's placed subtree, grown bottom-up by Build.
        /// </summary>
        Rectangle2D[] rects;
        Rectangle2D rectUnion;

        public override CompactTreeGraphLayoutAlgoArgs GetDefaultArgs(Graph graph)
        {
            return new CompactTreeGraphLayoutAlgoArgs(TreeGraphLayoutAlgoDirection.TopToBottom, GraphLayoutAlgoArgs.DefaultIndent, 20);
        }

        public override void InnerLayout(Graph graph, CompactTreeGraphLayoutAlgoArgs args)
        {
            was = new bool[n];
            rects = new Rectangle2D[n];
            rectUnion = Rectangle2D.Empty;
            DeepResort();
            bool anyTree = false;
            for (int i = 0; i <n; i++)
            {
                if (!was[topSort[i]])
                {
                    var pos = FindFreePosition();
                    // After the first tree, the new root is pushed past the union by half its own
                    // size plus SecondDirectionIndent, so trees do not touch.
                    if (anyTree)
                        pos = new Vector2D(direction, pos[direction], pos[direction2] + vl[topSort[i]].Size[direction2] / 2 + args.SecondDirectionIndent);
                    vl[topSort[i]].Point = pos;
                    Build(topSort[i], args);
                    rectUnion |= rects[topSort[i]];
                    anyTree = true;
                }
            }

        }

        /// <summary>
        /// Children reached over non-fake edges are placed at mainLine, one indent beyond the
        /// parent, side by side along the second direction starting at the parent's edge. After
        /// every second child, the second line restarts and mainLine jumps one indent past the far
        /// edge of everything placed so far, so children form rows of two. The parent's rectangle
        /// absorbs each child subtree before the next child is placed.
        /// </summary>
        private void Build(int u, CompactTreeGraphLayoutAlgoArgs args)
        {
            was[u] = true;
            rects[u] = new Rectangle2D(vl[u].Point - vl[u].Size / 2, vl[u].Size);
            //Convert to 1D
            double mainLine = vl[u].Point[direction] + directionSign * (vl[u].Size[direction] / 2 + args.MainDirectionIndent);
            double startSecondLine = vl[u].Point[direction2] + direction2Sign * (vl[u].Size[direction2] / 2);
            double secondLine = startSecondLine;

            int fakeCount = 0;
            foreach (var u1 in vl[u].OutgoingEdges)
            {
                if (!isFakeEdge[u, u1.Num])
                {
                    u1.Point = new Vector2D(direction, mainLine + directionSign * u1.Size[direction] / 2, secondLine+ direction2Sign * u1.Size[direction2] / 2);
                    Build(u1.Num, args);
                    rects[u] |= rects[u1.Num];
                    secondLine += direction2Sign * (rects[u1.Num].Size[direction2]+args.SecondDirectionIndent);
                    fakeCount++;

                    if (fakeCount % 2 == 0)
                    {
                        secondLine = startSecondLine;
                        var r1 = rects[u].TopLeft[direction];
                        var r2 = rects[u].BottomRight[direction];
                        // Picks whichever rectangle edge lies farther in the growth direction,
                        // since directionSign may be negative.
                        mainLine = (directionSign > 0 ? Math.Max(r1, r2) : Math.Min(r1, r2)) + directionSign * args.MainDirectionIndent;
                    }
                }
            }
        }

        private Vector2D FindFreePosition()
        {
            return new Vector2D(direction, 0, rectUnion.BottomRight[direction2]);
        }
    }
}
