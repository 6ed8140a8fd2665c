/*
 * Searches for a placement of connected nodes in a column-by-row grid by simulated annealing.
 * PassCount independent passes run in parallel. Each pass starts from a layout built by the
 * subclass and keeps trying to swap two cells, and the pass with the lowest cost wins. Subclasses
 * implement Prepare, called once before any pass, and CreateInitLayout, called at the start of
 * every pass and possibly on several threads at once. Cost comes from F, which sums grid distances
 * over every connection that HasConnectionFrom reports and rewards adjacent pairs that lie in
 * PreferedDirection.
 */
using System;
using System.Threading.Tasks;

namespace Belrelio.Drawing.Connections
{
    public abstract class AnnealingLayoutBase : HeuristicLayout
    {
        /// <summary>
        /// Number of independent annealing passes; each makes about 2000 swap attempts, and only
        /// the cheapest final layout is kept.
        /// </summary>
        public int PassCount { get; set; }

        /// <summary>
        /// When false, both cells picked for a swap share one row, so nodes only move within their
        /// row.
        /// </summary>
        public bool AllowChangeRow { get; set; }

        /// <summary>
        /// Shared by all passes; Random.Shared can be called from several threads at once, which
        /// the parallel passes need.
        /// </summary>
        protected Random random = Random.Shared;

        /// <summary>
        /// Selects which signs of the offset between a connection's source and target cells earn
        /// the adjacency bonus in F.
        /// </summary>
        public PreferedLayoutDirection PreferedDirection { get; set; }
        
        protected abstract void Prepare();

        protected abstract void CreateInitLayout(LayoutInstance destination);

        /// <summary>
        /// One candidate grid: field[x, y] holds the index of the node in that cell, and f holds
        /// the cost that AnnealingPass compares.
        /// </summary>
        protected class LayoutInstance
        {
            public int[,] field;

            public double f;
        }

        /// <summary>
        /// Each parallel pass writes only its own slot of results, so no locking is needed. The
        /// lowest f is then picked, and because the comparison is strict, the earliest pass index
        /// wins a tie.
        /// </summary>
        protected override int[,] FindLayoutCore()
        {
            Prepare();

            LayoutInstance[] results = new LayoutInstance[PassCount];
            Parallel.For(0, PassCount, i =>
            {
                LayoutInstance res = AnnealingPass();
                results[i] = res;
            });

            LayoutInstance result = null;

            for (int i = 0; i < PassCount; i++)
            {
                var pass = results[i];
                if (result == null || result.f > pass.f)
                {
                    result = pass;
                }
            }

            return result.field;
        }


        /// <summary>
        /// Scans columns, then rows, and returns the first cell holding index, or (-1, -1) when the
        /// index is not on the grid; every call costs a full grid scan.
        /// </summary>
        private Tuple<int, int> FindNodeCoords(LayoutInstance layout , int index)
        {
            for (int x = 0; x < ColumnsCount; x++)
            {
                for (int y = 0; y < RowsCount; y++)
                {
                    if (layout.field[x, y] == index)
                    {
                        return new Tuple<int, int>(x, y);
                    }
                }
            }

            return new Tuple<int, int>(-1, -1);
        }

        /// <summary>
        /// Sums, over every ordered pair (i, j) with a connection from i to j, the Euclidean
        /// distance between their cells. A pair at distance at most 1 in the preferred direction
        /// costs 0.9 instead; a diagonal is about 1.41 and fails the 1.01 test. Example: i at (2,
        /// 3) and j at (3, 3) give rx = -1, ry = 0 and distance 1, so with FarFar the pair adds 0.9
        /// rather than 1.
        /// </summary>
        protected double F(LayoutInstance layout)
        {
            double f = 0;

            for (int i = 0; i < Nodes.Count; i++)
            {
                for (int j = 0; j < Nodes.Count; j++)
                {
                    if (HasConnectionFrom(i, j))
                    {
                        var coord1 = FindNodeCoords(layout, i);
                        var coord2 = FindNodeCoords(layout, j);

                        int rx = coord1.Item1 - coord2.Item1;
                        int ry = coord1.Item2 - coord2.Item2;

                        double r2d = Math.Sqrt(rx * rx + ry * ry);
                        
                        if (r2d < 1.01 && IsPreferedDirection(rx, ry))
                        {
                            r2d = 0.9;
                        }

                        f += r2d;
                    }
                }
            }

            return f;
        }

        /// <summary>
        /// Counts steps between two cells by a breadth-first flood over the four orthogonal
        /// neighbours. Cells whose field is -1 are marked -1 and never entered; other cells start
        /// at -2 and take the step count when reached. Returns that count when index2 is reached,
        /// 1000 when a step reaches no new cell, and int.MaxValue once ColumnsCount * RowsCount
        /// steps are used up.
        /// </summary>
        private int FindMinR(LayoutInstance layout, Tuple<int, int> index1, Tuple<int, int> index2)
        {
            int[,] map = new int[ColumnsCount, RowsCount];

            for (int i = 0; i < ColumnsCount; i++)
            {
                for (int j = 0; j < RowsCount; j++)
                {
                    map[i, j] = layout.field[i, j] == -1 ? -1 : -2;
                }
            }
            
            int currentValue;
            
            currentValue = 0;
            map[index1.Item1, index1.Item2] = 0;

            for (int k = 0; k < ColumnsCount * RowsCount; k++)
            {
                if (map[index2.Item1, index2.Item2] == currentValue)
                {
                    return currentValue;
                }

                bool isModify = false;

                for (int i = 0; i < ColumnsCount; i++)
                {
                    for (int j = 0; j < RowsCount; j++)
                    {
                        if (map[i,j] == currentValue)
                        {
                            if (i > 0 && map[i - 1, j] == -2)
                            {
                                map[i - 1, j] = currentValue + 1;
                                isModify = true;
                            }
                            if (i < ColumnsCount - 1 && map[i + 1, j] == -2)
                            {
                                map[i + 1, j] = currentValue + 1;
                                isModify = true;
                            }
                            if (j > 0 && map[i, j - 1] == -2)
                            {
                                map[i, j - 1] = currentValue + 1;
                                isModify = true;
                            }
                            if (j < RowsCount - 1 && map[i, j + 1] == -2)
                            {
                                map[i, j + 1] = currentValue + 1;
                                isModify = true;
                            }
                        }
                    }
                }

                if (!isModify)
                {
                    return 1000;
                }

                currentValue++;
            }

            return int.MaxValue;
        }

        /// <summary>
        /// rx and ry are the source cell minus the target cell. Zero satisfies either sign, so a
        /// purely horizontal or vertical neighbour matches two settings, and any other enum value
        /// gets no bonus.
        /// </summary>
        private bool IsPreferedDirection(int rx, int ry)
        {
            switch (PreferedDirection)
            {
                case PreferedLayoutDirection.FarFar:
                    return rx <= 0 && ry <= 0;
                case PreferedLayoutDirection.FarNear:
                    return rx >= 0 && ry <= 0;
                case PreferedLayoutDirection.NearFar:
                    return rx <= 0 && ry >= 0;
                case PreferedLayoutDirection.NearNear:
                    return rx >= 0 && ry >= 0;
            }

            return false;
        }

        /// <summary>
        /// Replace two nodes
        /// </summary>
        private void SwapRandomNodes(LayoutInstance source, LayoutInstance destination)
        {
            // Copies the whole source grid first, so destination never keeps cells from an earlier
            // rejected candidate.
            for (int i = 0; i < ColumnsCount; i++)
            {
                for (int j = 0; j < RowsCount; j++)
                {
                    destination.field[i, j] = source.field[i, j];
                }
            }

            // The two cells are drawn independently and may coincide, which leaves the grid
            // unchanged while the cost is still recomputed.
            int x1 = random.Next(0, ColumnsCount);
            int x2 = random.Next(0, ColumnsCount);
            int y1 = random.Next(0, RowsCount);
            int y2 = y1;
            if (AllowChangeRow)
            {
                y2 = random.Next(0, RowsCount);
            }

            int node = destination.field[x1, y1];
            destination.field[x1, y1] = destination.field[x2, y2];
            destination.field[x2, y2] = node;

            // Recomputes the full cost rather than updating it, so every swap attempt costs a
            // complete F evaluation.
            destination.f = F(destination);
        }

        /// <summary>
        /// Exchanges only references: the accepted candidate becomes current, and the old current's
        /// arrays become the scratch buffer for the next attempt.
        /// </summary>
        private void Swap(ref LayoutInstance currentLayout, ref LayoutInstance newLayout)
        {
            var tmp = currentLayout;
            currentLayout = newLayout;
            newLayout = tmp;
        }

        private LayoutInstance AnnealingPass()
        {
            var current = new LayoutInstance() { field = new int[ColumnsCount, RowsCount] };
            var newLayout = new LayoutInstance() { field = new int[ColumnsCount, RowsCount] };
            // The first comparison reads current.f, so whatever cost the initial layout carries is
            // what the first candidate is measured against.
            CreateInitLayout(current);
            // Temperature falls linearly from 1 in steps of 0.0005, about 2000 attempts. A cheaper
            // candidate is always taken, and an equal or costlier one with probability exp(-delta
            // / t). An increase of 0.5 is accepted about 37% of the time at t = 0.5 and about
            // 0.005% at t = 0.05. The final current layout is returned, not the best one seen.
            for (double t = 1 ; t > 0 ; t -= 0.0005)
            {
                SwapRandomNodes(current, newLayout);
                bool stepCheckN = false;
                if (newLayout.f < current.f)
                {
                    stepCheckN = true;
                }
                else
                {
                    double p = Math.Exp(-(newLayout.f - current.f) / t);
                    stepCheckN = (random.NextDouble() < p);
                }

                if (stepCheckN)
                {
                    Swap(ref current, ref newLayout);
                }
            }

            return current;
        }



    }
}
