/*
 * Lays out a graph in strict layers in four passes. A depth-first walk gives each vertex a level,
 * and each layer is ordered by its vertices' current second-direction coordinates. Layers are then
 * placed from the deepest level back to level 0 and refined from level 0 downward. Placement and
 * correction share the layer lists, the per-vertex level array and a colour counter that marks one
 * vertex's children during correction. Edges flagged in isFakeEdge are ignored in every pass.
 */
using System;
using System.Collections.Generic;

namespace Belrelio.Drawing.Connections
{
    internal class HardHierarchyGraphLayoutAlgoArgs : TreeGraphLayoutAlgoArgs
    {
        public HardHierarchyGraphLayoutAlgoArgs(TreeGraphLayoutAlgoDirection direction, double mainDirectionIndent, double secondDirectionIndent) : base(direction, mainDirectionIndent, secondDirectionIndent)
        {
        }
    }

    internal class HardHierarchyGraphLayoutAlgo : TreeGraphLayoutAlgo<HardHierarchyGraphLayoutAlgoArgs>
    {
        /// <summary>
        /// structure[k] lists the vertices on level k, was marks visited vertices, col holds the
        /// colour last stamped on a vertex, and vertexLevel holds its level.
        /// </summary>
        List<List<Vertex>> structure;
        bool[] was;
        int[] col;
        int[] vertexLevel;
        /// <summary>
        /// Incremented before each use and never reset, so a vertex still at col 0 never matches
        /// the current colour.
        /// </summary>
        int color;

        public override HardHierarchyGraphLayoutAlgoArgs GetDefaultArgs(Graph graph)
        {
            return new HardHierarchyGraphLayoutAlgoArgs(TreeGraphLayoutAlgoDirection.TopToBottom,
                                                        GraphLayoutAlgoArgs.DefaultIndent,
                                                        GraphLayoutAlgoArgs.DefaultIndent);
        }

        public override void InnerLayout(Graph graph, HardHierarchyGraphLayoutAlgoArgs args)
        {
            was = new bool[n];
            col = new int[n];
            vertexLevel = new int[n];
            structure = new List<List<Vertex>>();

            DeepResort();

            // Each vertex not yet visited, taken in topSort order, starts a new walk at level 0,
            // so separate components share the same level numbering.
            for (int i = 0; i < n; i++) //structuring
            {
                if (!was[topSort[i]])
                {
                    Make(topSort[i], 0);
                }
            }
            for (int i = 0; i < structure.Count; i++) //sorting layers (2nd direction)
            {
                SortLayer(i);
            }
            for (int i = structure.Count - 1; i >= 0; i--) //main layout
            {
                PutLayer(i, args);
            }
            for (int i = 0; i < structure.Count; i++) //correction
            {
                CorrectLayer(i, args);
            }
        }

        void Make(int u, int level)
        {
            was[u] = true;
            vertexLevel[u] = level;
            // Levels change by one per step, so a new level is at most one past the end of
            // structure and appending a single list suffices.
            if (level > structure.Count - 1)
            {
                structure.Add(new List<Vertex>());
            }
            structure[level].Add(vl[u]);
            foreach (var e in vl[u].OutgoingEdges)
            {
                if (!isFakeEdge[u, e.Num] && !was[e.Num])
                {
                    Make(e.Num, level + 1);
                }
            }
            // Parents are placed one level up, but not from level 0, so levels never go negative.
            // Example: for a→b, Make(a,0) puts b on level 1, and a is already visited when b
            // checks its parents.
            if (level > 0)
            {
                foreach (var e in vl[u].IncomingEdges)
                {
                    if (!isFakeEdge[e.Num, u] && !was[e.Num])
                    {
                        Make(e.Num, level - 1);
                    }
                }
            }
        }

        void SortLayer(int level)
        {
            // Orders each layer by the vertices' current positions projected on mainDir2, so the
            // incoming coordinates decide the order along the second direction.
            structure[level].Sort((a, b) =>
                (Math.Sign(a.Point*mainDir2 - b.Point*mainDir2)));
        }

        void PutLayer(int level, HardHierarchyGraphLayoutAlgoArgs args)
        {
            // border starts at 0 and only moves further against directionSign, ending at the
            // nearest edge of the deeper layer, which is already placed.
            var border = 0.0;
            if (level + 1 < structure.Count)
            {
                foreach (var v in structure[level + 1]) //border of last layer
                {
                    var c = v.Point[direction] - directionSign*v.Size[direction]/2;
                    border = directionSign > 0 ? Math.Min(border, c) : Math.Max(border, c);
                }
            }
            var width = 0.0;
            var height = 0.0;
            foreach (var v in structure[level])
            {
                width = Math.Max(width, v.Width);
                height = Math.Max(height, v.Height);
            }
            var updatedSize = new Vector2D(width, height);

            // The layer sits one indent plus half its largest extent beyond that border; border 0,
            // indent 50, largest size 40 and directionSign +1 give -70.
            var layerCoordMain = border - directionSign*(args.MainDirectionIndent + updatedSize[direction]/2);

            var prevLayerMaxSecondCoord = double.NegativeInfinity;

            for (int i = 0; i < structure[level].Count; i++)
            {
                var v = structure[level][i];
                var cd = 0;
                var center = Vector2D.Empty;
                Vertex d = null;
                foreach (var e in v.OutgoingEdges)
                {
                    if (isFakeEdge[v.Num, e.Num]) continue;
                    cd++;
                    center += e.Point;
                    d = e;
                }
                // The target is the mean of the vertex's children, which are already placed
                // because deeper levels go first.
                if (cd > 0) center /= cd;
                if (cd == 1 && d != null)
                {
                    var f = Vector2D.Empty;
                    var qr = 0;
                    foreach (var e in d.IncomingEdges)
                    {
                        if (isFakeEdge[e.Num, v.Num]) continue;
                        f += e.Size;
                        qr++;
                    }
                    // When the single child has several parents, this parent is aimed at the first
                    // slot of a block centred on the child, with room for every parent's size and
                    // an indent between them.
                    if (qr > 1)
                    {
                        var dd = new Vector2D(direction, args.MainDirectionIndent, args.SecondDirectionIndent)*
                                 (qr - 1);
                        center = d.Point - (f + dd)/2 + v.Size/2;
                    }
                }

                var isLastFree = true;
                for (int j = 0; j < i; j++)
                {
                    var g = structure[level][j];
                    isLastFree &= Math.Abs(g.Point[direction2] - center[direction2])>
                                  g.Size[direction2]/2 + v.Size[direction2]/2;
                }
                // A vertex keeps its target if its span along direction2 clears every earlier
                // vertex in the layer. Otherwise it goes at least one indent past the furthest
                // edge placed so far; an edge at 100, indent 10 and size 30 give at least 125.
                if (isLastFree)
                {
                    v.Point = new Vector2D(direction, layerCoordMain, center[direction2]);
                }
                else
                {
                    v.Point = new Vector2D(direction, layerCoordMain, Math.Max(prevLayerMaxSecondCoord + args.SecondDirectionIndent + v.Size[direction2] / 2,
                                                                               center[direction2]));
                }

                prevLayerMaxSecondCoord = Math.Max(prevLayerMaxSecondCoord, v.Point[direction2] + v.Size[direction2]/2);
            }
        }

        void CorrectLayer(int level, HardHierarchyGraphLayoutAlgoArgs args)
        {
            foreach (var v in structure[level])
            {
                // New colour for this vertex; its children are stamped with it below so that the
                // overlap check can skip them.
                color++;
                var u1 = Vector2D.Empty;
                var d1 = 0;
                foreach (var u in v.IncomingEdges)
                {
                    if (isFakeEdge[u.Num, v.Num]) continue;
                    u1 += u.Point;
                    d1++;
                }
                // A vertex with several parents moves to their mean along direction2, but only if
                // no other vertex on its level would overlap it there.
                if (d1 > 1)
                {
                    var h = u1/d1;
                    var i = new Vector2D(direction, v.Point[direction], h[direction2]);
                    var m = true;
                    foreach (var u in structure[level])
                    {
                        if (v != u)
                            m &= Math.Abs(u.Point[direction2] - i[direction2]) >
                                 u.Size[direction2]/2 + v.Size[direction2]/2;
                    }
                    if (m) v.Point = i;
                }

                var mi = Vector2D.Empty;
                var i3 = 0;
                foreach (var u in v.OutgoingEdges)
                {
                    if (isFakeEdge[v.Num, u.Num]) continue;
                    mi += u.Point;
                    i3++;

                    col[u.Num] = color;
                }

                if (i3 > 0)
                {
                    mi /= i3;
                    // d is the shift that centres the children under the vertex. It is applied to
                    // all of them only if no vertex on their level, other than these children,
                    // would then overlap any of them.
                    var d = v.Point[direction2] - mi[direction2];
                    var flag = true;
                    foreach (var u in v.OutgoingEdges)
                    {
                        if (isFakeEdge[v.Num, u.Num]) continue;
                        var aa = u.Point + new Vector2D(direction, 0, d);
                        for (int i = 0; i < n; i++)
                        {
                            if (col[i] != color && vertexLevel[i] == vertexLevel[u.Num])
                            {
                                var w = vl[i];
                                flag &= Math.Abs(w.Point[direction2] - aa[direction2])> 
                                        w.Size[direction2]/2 + u.Size[direction2]/2;
                            }
                        }
                    }
                    if (flag)
                    {
                        foreach (var u in v.OutgoingEdges)
                        {
                            if (isFakeEdge[v.Num, u.Num]) continue;
                            u.Point = new Vector2D(direction, u.Point[direction], u.Point[direction2] + d);
                        }
                    }
                }
            }
        }
    }
}
