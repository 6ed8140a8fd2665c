/*
 * Lays out a directed graph in strict layers. Make walks each unvisited vertex in topSort order
 * depth-first, giving children the next level and predecessors the previous one, and collects each
 * level's vertices in structure. Each layer is then sorted by its current position along mainDir2.
 * Layers are placed highest level first, so a vertex can sit relative to its already placed
 * children. Finally the layers are corrected top down, moving vertices toward the mean of their
 * parents and shifting children under them. Edges marked in isFakeEdge are skipped throughout.
 */
using System;
using System.Collections.Generic;

namespace Belrelio.Drawing.Connections;

class HardHierarchyGraphLayoutAlgo : TreeGraphLayoutAlgo<HardHierarchyGraphLayoutAlgoArgs>
{
    /// <summary>
    /// Vertices grouped by level: the list index is the level, and after SortLayer the order inside
    /// a list is the order along the second axis.
    /// </summary>
    private List<List<Vertex>> structure;
    /// <summary>
    /// Visit marks for Make; a vertex gets its level only the first time Make reaches it.
    /// </summary>
    private bool[] was;
    /// <summary>
    /// Per-vertex stamp set to the current color in CorrectLayer, marking the children that move
    /// together so they are not tested against each other.
    /// </summary>
    private int[] col;
    private int[] vertexLevel;
    /// <summary>
    /// Counter bumped once per vertex in CorrectLayer; each new stamp is above every earlier value
    /// in col, so old marks never match.
    /// </summary>
    private int color;

    /// <summary>
    /// Defaults lay the hierarchy out top to bottom with the default indent on both axes.
    /// </summary>
    public override HardHierarchyGraphLayoutAlgoArgs GetDefaultArgs(Graph graph)
        => new(TreeGraphLayoutAlgoDirection.TopToBottom, GraphLayoutAlgoArgs.DefaultIndent, GraphLayoutAlgoArgs.DefaultIndent);
    

    public override void InnerLayout(Graph graph, HardHierarchyGraphLayoutAlgoArgs args)
    {
        // The arrays are reallocated on each call, so visit marks, stamps and levels start at
        // zero.
        was = new bool[n]; col = new int[n];
        vertexLevel = new int[n];

        structure = new List<List<Vertex>>();
        DeepResort();

        // Each still unvisited vertex in topSort order starts a new walk at level 0, so unrelated
        // parts of the graph share the same layers.
        for (var i = 0; i < n; i++)
        {
            if (!was[topSort[i]])
            {
                Make(topSort[i], 0);
            }
        }

        // Sorting before placement keeps the existing order along the second axis as the order
        // within each layer.
        for (var i = 0; i < structure.Count; i++)
        {
            SortLayer(i);    
        }

        // Higher levels go first because PutLayer measures each layer against the already placed
        // layer at level + 1.
        for (var i = structure.Count - 1; i >= 0; i--)
        {
            PutLayer(i, args);
        }

        // Correction runs top down, so a vertex shifts its children from its own already corrected
        // position.
        for (var i = 0; i < structure.Count; i++)
        {
            CorrectLayer(i, args);
        }
    }

    /// <summary>
    /// Depth-first levelling: outgoing edges go one level deeper, incoming ones one level up. A new
    /// level is never more than one past the last, so a single Add is enough to grow structure.
    /// Predecessors are followed only above level 0, so levels never go negative; a predecessor of
    /// a level-0 vertex waits for a later start in InnerLayout.
    /// </summary>
    private void Make(int u, int level)
    {
        was[u] = true;
        vertexLevel[u] = level;
        if (level > structure.Count - 1)
        {
            structure.Add(new List<Vertex>());
        }
        structure[level].Add(vl[u]);
        foreach (var v in vl[u].OutgoingEdges)
        {
            if (!isFakeEdge[u, v.Num] && !was[v.Num])
            {
                Make(v.Num, level + 1);
            }
        }
        if (level > 0)
        {
            foreach (var v in vl[u].IncomingEdges)
            {
                if (!isFakeEdge[v.Num, u] && !was[v.Num])
                {
                    Make(v.Num, level - 1);
                }
            }
        }
    }

    private void SortLayer(int level)
    {
        // Math.Sign turns the difference of projections into the int the comparer needs; e.g.
        // projections 12.5 and 30 give -1.
        structure[level].Sort
        (
            (a, b) => Math.Sign(Vector2D.DotProduct(a.Point, mainDir2) 
                                - Vector2D.DotProduct(b.Point, mainDir2))
        );
    }

    private void PutLayer(int level, HardHierarchyGraphLayoutAlgoArgs args)
    {
        // lastBound is the edge of the layer below that faces this layer: the smallest near-edge
        // coordinate when directionSign is positive, the largest otherwise. It starts at 0, so the
        // bound is also clamped against 0, and the deepest layer is measured from 0.
        var lastBound = 0.0;
        if (level + 1 < structure.Count)
        {
            foreach (var u in structure[level + 1])
            {
                var val = u.Point[direction] - directionSign * u.Size[direction] / 2;
                lastBound = directionSign > 0 ? 
                    Math.Min(lastBound, val) : 
                    Math.Max(lastBound, val);
            }
        }

        var maxWidth = 0.0;
        var maxHeight = 0.0;
        foreach (var vertex in structure[level])
        {
            maxWidth = Math.Max(maxWidth, vertex.Width);
            maxHeight = Math.Max(maxHeight, vertex.Height);
        }
        var maxVertexSize = new Vector2D(maxWidth, maxHeight);
        // The layer's centre line sits one MainDirectionIndent plus half the largest vertex beyond
        // that bound; e.g. sign 1, bound -30, indent 20 and largest size 40 give x = -30 - (20 +
        // 20) = -70.
        var x = lastBound - directionSign 
                * (args.MainDirectionIndent + maxVertexSize[direction] / 2);
        var lastY = double.NegativeInfinity;
        for (var i = 0; i < structure[level].Count; i++)
        {
            var v = structure[level][i];
            var count = 0;
            var preferY = Vector2D.Empty;
            Vertex parent = null;
            // The preferred second-axis position is the mean of the vertex's non-fake outgoing
            // neighbours, which an earlier PutLayer call already placed.
            foreach (var u in v.OutgoingEdges)
            {
                if (!isFakeEdge[v.Num, u.Num])
                {
                    count++;
                    preferY += u.Point;
                    parent = u;
                }
            }
            if (count > 0)
            {
                preferY /= count;
            }
            // With a single outgoing neighbour and a group of more than one counted, the group is
            // treated as one row centred on that neighbour: its summed sizes plus one indent per
            // gap. This vertex is offered the row's start plus half its own size.
            if (count == 1 && parent != null)
            {
                var sumSize = Vector2D.Empty;
                var cnt = 0;
                foreach (var v2 in parent.IncomingEdges)
                {
                    if (!isFakeEdge[v2.Num, v.Num])
                    {
                        sumSize += v2.Size;
                        cnt++;
                    }
                }
                if (cnt > 1)
                {
                    var diff = new Vector2D(direction, args.MainDirectionIndent, 
                        args.SecondDirectionIndent) * (cnt - 1);
                    preferY = parent.Point - (sumSize + diff) / 2 + v.Size / 2;
                }
            }

            // The preferred spot is kept only if it clears every earlier vertex of this layer
            // along the second axis. Otherwise the vertex goes one SecondDirectionIndent past
            // lastY, but never before its preferred spot.
            var nearestEnough = true;
            for (var j = 0; j < i; j++)
            {
                var u = structure[level][j];
                nearestEnough &= 
                    Math.Abs(u.Point[direction2] - preferY[direction2])
                    > u.Size[direction2] / 2 + v.Size[direction2] / 2;
            }
            if (nearestEnough)
            {
                v.Point = new Vector2D(direction, x, preferY[direction2]);
            }
            else
            {
                v.Point = new Vector2D(direction, x, 
                    Math.Max(lastY + args.SecondDirectionIndent + v.Size[direction2] / 2, preferY[direction2])
                    );
            }

            // lastY tracks the farthest second-axis edge placed so far in this layer.
            lastY = Math.Max(lastY, v.Point[direction2] + v.Size[direction2] / 2);
        }
    }

    /// <summary>
    /// Each move in this method is applied only when it causes no overlap in the layer being moved.
    /// </summary>
    private void CorrectLayer(int level, HardHierarchyGraphLayoutAlgoArgs args)
    {
        for (var i = 0; i < structure[level].Count; i++)
        {
            var v = structure[level][i];
            // A fresh stamp per vertex identifies its children when the group shift is tested.
            color++;
            var target = Vector2D.Empty;
            var count = 0;
            foreach (var u in v.IncomingEdges)
            {
                if (!isFakeEdge[u.Num, v.Num])
                {
                    target += u.Point;
                    count++;
                }
            }

            // Recentring needs at least two non-fake incoming neighbours; the new spot keeps the
            // vertex's main-axis coordinate.
            if (count > 1)
            {
                target /= count;
                var newPos = new Vector2D(direction, v.Point[direction], target[direction2]);
                var nearestEnough = true;
                foreach (var u in structure[level])
                {
                    // The vertex does not test against itself.
                    if (v != u)
                    {
                        nearestEnough &= 
                            Math.Abs(u.Point[direction2] - newPos[direction2])
                            > u.Size[direction2] / 2 + v.Size[direction2] / 2;
                    }
                }
                if (nearestEnough)
                {
                    v.Point = newPos;
                }
            }

            target = Vector2D.Empty;
            count = 0;
            foreach (var u in v.OutgoingEdges)
            {
                if (!isFakeEdge[v.Num, u.Num])
                {
                    target += u.Point;
                    count++;
                    col[u.Num] = color;
                }
            }
            if (count > 0)
            {
                target /= count;
                // diff moves the children's mean onto this vertex along the second axis; e.g. a
                // vertex at 100 with children at 60 and 80 gives diff = 30.
                var diff = v.Point[direction2] - target[direction2];
                var nearestEnough = true;
                foreach (var u in v.OutgoingEdges)
                {
                    if (!isFakeEdge[v.Num, u.Num])
                    {
                        var newPos = u.Point + new Vector2D(direction, 0, diff);
                        // Every vertex on the child's level except the stamped siblings is
                        // checked, because the siblings move by the same diff.
                        for (var j = 0; j < n; j++)
                        {
                            if (col[j] != color && vertexLevel[j] == vertexLevel[u.Num])
                            {
                                var u2 = vl[j];
                                nearestEnough &= 
                                    Math.Abs(u2.Point[direction2] - newPos[direction2])
                                    > u2.Size[direction2] / 2 + u.Size[direction2] / 2;
                            }
                        }
                    }
                }
                if (nearestEnough)
                {
                    foreach (var u in v.OutgoingEdges)
                    {
                        if (!isFakeEdge[v.Num, u.Num])
                        {
                            u.Point = new Vector2D(direction, u.Point[direction], u.Point[direction2] + diff);
                        }
                    }
                }
            }
        }
    }
}
