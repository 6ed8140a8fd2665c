/*
 * Moves vertices with an iterative force simulation. Each iteration computes every vertex's net
 * force from the current positions and stops if the largest force is below MaxForceForIdleness.
 * Otherwise it moves all vertices at once, scaled so the strongest moves 2 units times a factor
 * that falls linearly toward zero over the iterations. The fields n, vl and force hold the current
 * run's graph. ParameterizedLayout resets them at its start, and CalcForce depends on them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Belrelio;
using Belrelio.Diagrams;
using Belrelio.Framework;

using Vector2D = Belrelio.Vector2D;

namespace Belrelio.Drawing.Connections
{
    class SpringGraphLayoutAlgo : AbstractGraphLayoutAlgo<SpringGraphLayoutAlgoArgs>
    {
        readonly Random random = new Random();

        int n;
        List<Vertex> vl;
        Vector2D[] force;

        #region IGraphLayoutAlgo Members

        public override SpringGraphLayoutAlgoArgs GetDefaultArgs(Graph graph)
        {
            return new SpringGraphLayoutAlgoArgs(1000, 40, 0.0001, 2);
        }

        public override void ParameterizedLayout(Graph graph, SpringGraphLayoutAlgoArgs args)
        {
            n = graph.VertexCount;
            vl = graph.VertexList;
            force = new Vector2D[n];


            for (int i = 0; i < args.MaxIterCount; i++)
            {
                double maxForce = 0;

                int j;
                for (j = 0; j < n; j++)
                {
                    // All forces are computed before any vertex moves, so each iteration works
                    // from one snapshot of the positions.
                    force[j] = CalcForce(j, args);
                    maxForce = Math.Max(force[j].Length, maxForce);
                }

                if (maxForce < args.MaxForceForIdleness)
                {
                    return;
                }
                else
                {
                    // Normalizes by the largest force. For example, with maxForce 8 the multiplier
                    // is 0.25, so the strongest vertex steps 2 units in the first iteration and
                    // about 1 unit halfway through 1000 iterations.
                    double mx = 2.0 / maxForce;

                    for (int k = 0; k < n; k++)
                    {
                        vl[k].Point += force[k] * mx * (args.MaxIterCount - i) / args.MaxIterCount;
                    }
                }
            }
        }

        #endregion

        Vector2D GetDirection(Vector2D from, Vector2D to)
        {
            Vector2D direction = to - from;
            // Points closer than about one unit get a random unit direction in whole degrees, so
            // vertices that overlap exactly can still separate.
            if (direction.Length > 0.999999999)
                return direction.GetNormalized();

            return Vector2D.FromPolar(1, GeometryUtilities.ConvertToRadians(random.Next(360)));
        }

        Vector2D CalcForce(int u, SpringGraphLayoutAlgoArgs args)
        {
            Vector2D forceA = Vector2D.Empty;
            Vector2D forceR1 = Vector2D.Empty;
            Vector2D forceR2 = Vector2D.Empty;

            Vector2D pu = vl[u].Point;

            foreach (Vertex target in vl[u].Edges)
            {
                int v = target.Num;
                Vector2D pv = target.Point;

                // Edge attraction is a spring toward a rest length dd: the two radii added, times
                // NormalDistanceMultiplier, and at least MinUnit. For example, radii 10 and 15
                // with multiplier 2 give 50. At distance 80 the pull toward the neighbour is
                // 0.0001 × 30, and closer than 50 the sign flips and pushes the vertices apart.
                double dd = Math.Max((vl[u].R + vl[v].R) * args.NormalDistanceMultiplier, args.MinUnit);
                double dis = (pu - pv).Length;

                double kA = 0.0001;

                forceA += kA * (dis - dd) * GetDirection(pu, pv);
            }

            // Every other vertex adds two terms: forceR1 pulls toward it as 1/dis², and forceR2
            // pushes away as 2·dd/dis³, so the push wins when dis is below 2·dd. The distance is
            // floored at 1 to keep both terms finite.
            for (int v = 0; v < n; v++)
            {
                if (u != v)
                {
                    Vector2D pv = vl[v].Point;

                    double dd = Math.Max((vl[u].R + vl[v].R) * args.NormalDistanceMultiplier, args.MinUnit);

                    double kR = dd * 2;

                    double kA = 1;

                    double dis = (pu - pv).Length;
                    dis = Math.Max(dis, 1);

                    forceR1 += kA / dis / dis * GetDirection(pu, pv);
                    forceR2 += kR / dis / dis / dis * GetDirection(pv, pu);
                }
            }

            return forceA + forceR1 + forceR2;
        }
    }
}
