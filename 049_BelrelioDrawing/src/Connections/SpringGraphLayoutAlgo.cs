/*
 * Force-directed layout. Each iteration computes a force for every vertex from its edges and from
 * all other vertices, and stops once the strongest force falls below MaxForceForIdleness.
 * Otherwise all vertices move so the strongest step is 2 units, scaled down linearly over the
 * iterations.
 */
using System;

namespace Belrelio.Drawing.Connections;

class SpringGraphLayoutAlgo : AbstractGraphLayoutAlgo<SpringGraphLayoutAlgoArgs>
{
    private int n;
    private System.Collections.Generic.List<Vertex> vl;
    private readonly Random random = new();
    private Vector2D[] force;

    public override SpringGraphLayoutAlgoArgs GetDefaultArgs(Graph graph)
        => new(1000, 40, 0.0001, 2);

    public override void ParameterizedLayout(Graph graph, SpringGraphLayoutAlgoArgs args)
    {
        n = graph.VertexCount;
        vl = graph.VertexList;
        force = new Vector2D[n];
        for (var i = 0; i < args.MaxIterCount; i++)
        {
            var max = 0.0;
            for (var j = 0; j < n; j++)
            {
                force[j] = CalcForce(j, args);
                max = Math.Max(force[j].Length, max);
            }
            if (max < args.MaxForceForIdleness)
            {
                break;
            }
            // E.g. with MaxIterCount 1000, iteration 500 moves the vertex with the strongest force
            // by 1 unit.
            var k = 2 / max;
            for (var j = 0; j < n; j++)
            {
                vl[j].Point += force[j] * k * (args.MaxIterCount - i) / args.MaxIterCount;
            }
        }
    }

    private Vector2D GetDirection(Vector2D from, Vector2D to)
    {
        var dif = to - from;
        // Points closer than about one unit get a random unit direction, so vertices at the same
        // spot separate.
        if (dif.Length > 0.999999999)
        {
            return dif.GetNormalized();
        }
        return Vector2D.FromPolar(1, GeometryUtilities.ConvertToRadians(random.Next(360)));
    }

    private Vector2D CalcForce(int u, SpringGraphLayoutAlgoArgs args)
    {
        var resultF = Vector2D.Empty;
        var repelF = Vector2D.Empty;
        var repelS = Vector2D.Empty;
        var vecU = vl[u].Point;
        foreach (var v in vl[u].Edges)
        {
            var num = v.Num;
            var vecV = v.Point;
            // Edges act as springs with a rest length of the summed R times
            // NormalDistanceMultiplier, at least MinUnit; they pull when longer than that and push
            // when shorter.
            var normalDist = Math.Max((vl[u].R + vl[num].R) * args.NormalDistanceMultiplier, args.MinUnit);
            var curDist = (vecU - vecV).Length;
            const double gravity = 1e-4;
            resultF += gravity * (curDist - normalDist) * GetDirection(vecU, vecV);
        }
        for (var v = 0; v < n; v++)
        {
            if (u != v)
            {
                var vecV = vl[v].Point;
                var r = Math.Max((vl[u].R + vl[v].R) * args.NormalDistanceMultiplier, 
                    args.MinUnit) * 2;
                var curDist = (vecU - vecV).Length;
                curDist = Math.Max(curDist, 1);
                const double first = 1;
                var second = r * first;
                // Every other vertex attracts with 1/d² and repels with r/d³; the two balance at d
                // = r, twice the edge rest length. The distance is floored at 1.
                repelF += first / curDist / curDist * GetDirection(vecU, vecV);
                repelS += second / curDist / curDist / curDist * GetDirection(vecV, vecU);
            }
        }
        return resultF + repelF + repelS;
    }
}
