/*
 * Arranges vertices on concentric circles around the graph's centre point. ParameterizedLayout
 * puts the central vertex, or the cycle through it, on level 1. It then grows one ring per round,
 * attaching each unlevelled vertex to a neighbour on an inner level and recording that neighbour
 * in parent. BuildCircle places the rings from the inside out, each beyond the outer radius of the
 * previous ring, and orders each ring so vertices sit near their parent's angle and next to their
 * neighbours.
 */
using System;
using System.Collections.Generic;

namespace Belrelio.Drawing.Connections;
// ReSharper disable once HollowTypeName
class RadialGraphLayoutAlgo : AbstractGraphLayoutAlgo<RadialGraphLayoutAlgoArgs>
{
    /// <summary>
    /// Floor for a ring's largest R, so each ring adds at least 40 to the next ring's minimum
    /// radius.
    /// </summary>
    private const int MinDeltaRadius = 40;
    private Graph graph;
    private List<Vertex> vl;
    private int n;
    /// <summary>
    /// The inner-ring neighbour each vertex was attached to, or -1 for level-1 vertices and for
    /// vertices painted in bulk.
    /// </summary>
    private int[] parent;
    private int[] level;
    /// <summary>
    /// Nonzero once a vertex has a level.
    /// </summary>
    private int[] color;
    /// <summary>
    /// Scratch buffer reused by BuildCircle for the vertices of the current ring.
    /// </summary>
    private int[] order;
    /// <summary>
    /// Angle of each placed vertex, read when the next ring is ordered.
    /// </summary>
    private double[] angle;

    public override RadialGraphLayoutAlgoArgs GetDefaultArgs(Graph graph) => new(2.0);

    public override void ParameterizedLayout(Graph graph, RadialGraphLayoutAlgoArgs args)
    {
        this.graph = graph;
        vl = graph.VertexList;
        n = graph.VertexCount;

        parent = new int[n];
        level = new int[n];
        color = new int[n];
        angle = new double[n];
        order = new int[n];

        for (var i = 0; i < n; i++)
        {
            parent[i] = -1;
        }

        var center = graph.CalcCenterVertex();
        // Without a central vertex, every vertex goes on the single ring at level 1.
        if (center == null)
        {
            Paint(u => true, 1, 1);
        }
        else
        {
            // A cycle through the centre becomes the innermost ring; without a cycle, only the
            // centre itself is on level 1.
            var cycle = graph.FindCycle(center.Num);

            if (cycle == null)
            {
                level[center.Num] = color[center.Num] = 1;
            }
            else
            {
                Paint(u => cycle.IndexOf(u) != -1, 1, 1);
            }
        }

        var currentLevel = 1;
        while (true)
        {
            // Each round levels only vertices that have a neighbour from an earlier round; the
            // level < currentLevel test stops a vertex levelled in this same sweep from passing
            // its level on.
            currentLevel++;
            var ok = 0;
            var notOk = 0;
            for (var u = 0; u < n; u++)
            {
                if (color[u] == 0)
                {
                    ok++;
                    foreach (var v in vl[u].Edges)
                    {
                        if (color[v.Num] != 0 && level[v.Num] < currentLevel)
                        {
                            notOk++;
                            color[u] = 1;
                            level[u] = currentLevel;
                            parent[u] = v.Num;
                            break;
                        }
                    }
                }
            }
            // No unlevelled vertex was left, so this round added no level.
            if (ok == 0)
            {
                currentLevel--;
                break;
            }
            // The remaining vertices have no levelled neighbour, so they are all put on one final
            // ring.
            if (notOk == 0)
            {
                Paint(u => color[u] == 0, currentLevel, 1);
                break;
            }
        }
        
        var zero = graph.CalcCenterPoint();

        var fMax = 0.0;
        for (var i = 1; i <= currentLevel; i++)
        {
            var pLevel = i;
            // fMax carries each ring's outer radius into the next ring as its minimum radius.
            fMax = BuildCircle(u => level[u] == pLevel, zero, args, fMax);
        }
    }

    private void Paint(Predicate<int> set, int newLevel, int newColor)
    {
        for (var i = 0; i < n; i++)
        {
            if (set(i))
            {
                level[i] = newLevel;
                color[i] = newColor;
            }
        }
    }

    /// <summary>
    /// The radius is 0.2 * RadiusMultiplier * sum of R, but at least minR plus the ring's largest
    /// R. E.g. three vertices with R 30 and multiplier 2 give 36, which is raised to 0 + 40 = 40
    /// because the largest R is floored at 40; 80 is then returned for the next ring.
    /// </summary>
    private double BuildCircle(Predicate<int> set, Vector2D center, 
        RadialGraphLayoutAlgoArgs args, double minR = 0.0)
    {
        var count = 0;
        for (var i = 0; i < vl.Count; i++)
        {
            if (set(i))
            {
                order[count++] = i;
            }
        }

        var fSumR = 0.0;
        double fMaxR = MinDeltaRadius;
        for (var i = 0; i < count; i++)
        {
            fSumR += vl[order[i]].R;
            fMaxR = Math.Max(fMaxR, vl[order[i]].R);
        }

        fSumR *= 0.2 * args.RadiusMultiplier;
        fSumR = Math.Max(fSumR, minR + fMaxR);
        // A lone vertex on the first ring sits exactly on the centre.
        if (Math.Abs(minR) < 1e-9 && count == 1)
        {
            fSumR = 0.0;
        }

        // At least 3 exchange passes run. Two slots swap their vertices when that lowers the
        // summed angular distance between each vertex's slot and its parent's angle; vertices
        // without a parent are skipped.
        for (var _ = 0; _ < Math.Max(3, count / 10); _++)
        {
            for (var i = 0; i < count; i++)
            {
                if (parent[order[i]] == -1)
                {
                    continue;
                }
                for (var j = i + 1; j < count; j++)
                {
                    if (parent[order[j]] != -1)
                    {
                        var first = AngleDiff(angle[parent[order[i]]], 2 * Math.PI / count * i) + 
                                    AngleDiff(angle[parent[order[j]]], 2 * Math.PI / count * j);
                        var second = AngleDiff(angle[parent[order[j]]], 2 * Math.PI / count * i) + 
                                     AngleDiff(angle[parent[order[i]]], 2 * Math.PI / count * j);
                        if (second < first)
                        {
                            (order[j], order[i]) = (order[i], order[j]);
                        }
                    }
                }
            }
        }
        // A vertex with no edge to the next slot pulls the first later vertex it is connected to
        // into that slot, so ring neighbours tend to sit side by side.
        for (var i = 0; i < count; i++)
        {
            var next = (i + 1) % count;
            if (!vl[order[i]].HasEdge(order[next]))
            {
                var cur = (i + 2) % count;
                while (cur != i)
                {
                    if (vl[order[i]].HasEdge(order[cur]))
                    {
                        (order[cur], order[next]) = (order[next], order[cur]);
                        break;
                    }
                    cur = (cur + 1) % count;
                }
            }
        }
        var coordinates = new Vector2D(fSumR, 0.0);
        for (var i = 0; i < count; i++)
        {
            angle[order[i]] = 2 * Math.PI / count * i;
            graph.VertexList[order[i]].Point = center + coordinates.Rotate(angle[order[i]]);
        }
            
        return fSumR + fMaxR;
    }
    /// <summary>
    /// Unsigned angle between two directions in [0, π], independent of wrapping; e.g. 0.1 and 2π -
    /// 0.1 give 0.2.
    /// </summary>
    private static double AngleDiff(double angle1, double angle2)  => Math.Acos(Math.Cos(angle1 - angle2));

}
