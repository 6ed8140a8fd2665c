/*
 * Adjusts an existing tree layout instead of rebuilding it. Walking vertices in topSort order, it
 * pushes every non-fake child forward along mainDir until the child clears its parent by
 * MainDirectionIndent. A lone child with a single parent is lined up with that parent when the two
 * nearly overlap. Then, for up to MaxIterationCount passes, overlapping vertex pairs are spread
 * apart along the second axis until a pass finds no overlap.
 */
using System;
using System.Linq;

namespace Belrelio.Drawing.Connections;

class SoftHierarchyGraphLayoutAlgo : TreeGraphLayoutAlgo<SoftHierarchyGraphLayoutAlgoArgs>
{
    public override SoftHierarchyGraphLayoutAlgoArgs GetDefaultArgs(Graph graph)
        => new(TreeGraphLayoutAlgoDirection.TopToBottom, GraphLayoutAlgoArgs.DefaultIndent, GraphLayoutAlgoArgs.DefaultIndent, 20);

    public override void InnerLayout(Graph graph, SoftHierarchyGraphLayoutAlgoArgs args)
    {
        for (var i = 0; i < n; i++)
        {
            var u = vl[topSort[i]];
            var cnt = 0;
            Vertex child = null;
            foreach (var v in u.OutgoingEdges)
            {
                if (!isFakeEdge[u.Num, v.Num])
                {
                    cnt++;
                    child = v;
                    var val = Vector2D.DotProduct(v.Point - u.Point, mainDir) - 
                              u.Size[direction] / 2 
                              - v.Size[direction] / 2
                              - args.MainDirectionIndent;
                    // val is the shortfall of the main-axis gap; a negative value moves the child
                    // forward by exactly that amount.
                    if (val < 0)
                    {
                        v.Point -= mainDir * val;
                    }
                }
            }

            // Alignment happens only when the pair is closer along the second axis than half their
            // sizes plus the indent, so well-separated chains keep their offset.
            if (cnt == 1 && child != null && ParentCount(child) == 1)
            {
                if (Math.Abs((u.Point - child.Point)[direction2])
                    < u.Size[direction2] / 2 + child.Size[direction2] / 2 + args.SecondDirectionIndent)
                {
                    child.Point = new Vector2D(direction, child.Point[direction], u.Point[direction2]);
                }
            }
        }

        for (var i = 0; i < args.MaxIterationCount; i++)
        {
            var stop = true;
            for (var j = 0; j < n; j++)
            {
                for (var k = j + 1; k < n; k++)
                {
                    if (IsCross(j, k))
                    {
                        CrossFix(j, k, args);
                        stop = false;
                    }
                }
            }
            if (stop)
            {
                break;
            }
        }
    }

    private int ParentCount(Vertex u) => u.IncomingEdges.Count(v => !isFakeEdge[v.Num, u.Num]);

    /// <summary>
    /// a becomes the vertex lower along mainDir2, and both move apart by half the shortfall. E.g.
    /// second-axis sizes 40 and 60, indent 20 and centres 30 apart give 20 + 30 + 20 - 30 = 40, so
    /// each vertex moves 20.
    /// </summary>
    private void CrossFix(int i, int j, SoftHierarchyGraphLayoutAlgoArgs args)
    {
        var a = vl[i];
        var b = vl[j];
        if (Vector2D.DotProduct(a.Point, mainDir2) > Vector2D.DotProduct(b.Point, mainDir2))
        {
            (a, b) = (b, a);
        }
        var val = a.Size[direction2] / 2 + b.Size[direction2] / 2 
                  + args.SecondDirectionIndent 
                  - Math.Abs(b.Point[direction2] - a.Point[direction2]);
        if (val > 0)
        {
            a.Point -= new Vector2D(direction, 0, val / 2);
            b.Point += new Vector2D(direction, 0, val / 2);
        }
    }

    /// <summary>
    /// Boxes overlap when the centres are closer than half the summed sizes on both X and Y; boxes
    /// that only touch do not count.
    /// </summary>
    private bool IsCross(int i, int j)
    {
        var a = vl[i];
        var b = vl[j];
        if (Math.Abs(a.Point.X - b.Point.X) < (a.Size.X + b.Size.X) / 2)
        {
            return Math.Abs(a.Point.Y - b.Point.Y) < (a.Size.Y + b.Size.Y) / 2;
        }

        return false;
    }

}
