/*
 * Finds a grid placement of the connected nodes by simulated annealing, where the grid holds node
 * indices by [column, row]. FindLayoutCore calls Prepare once and then runs PassCount independent
 * AnnealingPass calls in parallel. It keeps the pass result with the lowest score. Each pass
 * starts from CreateInitLayout and repeatedly builds a candidate with MutateLayout, which copies
 * the current grid, swaps two cells and scores the copy with F. A temperature rule then accepts or
 * rejects the candidate. All passes share one Random instance, so every use of it happens under a
 * lock on that instance.
 */
using System;
using System.Threading.Tasks;

namespace Belrelio.Drawing.Connections
{
  [CLSCompliant(false)]
  public abstract class AnnealingLayoutBase : HeuristicLayout
  {
    /// <summary>
    /// One candidate grid and its score f, which MutateLayout fills from F; a lower score is a
    /// better layout.
    /// </summary>
    protected class LayoutInstance
    {
      public int[,] field;
      public double f;
    }

    protected Random random = new Random();

    protected abstract void Prepare();
    protected abstract void CreateInitLayout(LayoutInstance destination);

    public int PassCount { get; set; }
    public bool AllowChangeRow { get; set; }
    public PreferedLayoutDirection PreferedDirection { get; set; } 

    protected override int[,] FindLayoutCore()
    {
      Prepare();

      // Each pass writes only its own slot, so the array needs no locking. The loop below keeps
      // the smallest f and prefers the earlier pass on ties. PassCount must be at least one, since
      // e stays null otherwise.
      LayoutInstance[] results = new LayoutInstance[PassCount];
      Parallel.For(0, PassCount, i => 
      {
        LayoutInstance g = AnnealingPass();
        results[i] = g;
      });
      LayoutInstance e = null;
      for (int i = 0; i < PassCount; i++)
      {
        LayoutInstance g = results[i];
        if (e == null || e.f > g.f)
        {
          e = g;
        }
      }

      return e.field;
    }

    /// <summary>
    /// Scans the grid column by column for the cell holding the node index and returns (-1, -1)
    /// when that index is not placed.
    /// </summary>
    Tuple<int, int> FindNodeCoords(LayoutInstance layout, int index)
    {
      for (int i = 0; i < ColumnsCount; i++)
      {
        for (int j = 0; j < RowsCount; j++)
        {
          if (layout.field[i, j] == index)
            return new Tuple<int, int>(i, j);
        }
      }

      return new Tuple<int, int>(-1, -1);
    }

    /// <summary>
    /// Total cost of a layout: for every directed connection i to j, the Euclidean distance in
    /// cells between the two nodes. A direct neighbour in the preferred direction costs 0.9 instead
    /// of 1, so annealing favours that orientation. For example, dx = -1, dy = 0 under FarFar
    /// counts 0.9, while a diagonal neighbour stays at about 1.414.
    /// </summary>
    protected double F(LayoutInstance layout)
    {
      double sum = 0;
      for (int i = 0; i < Nodes.Count; i++)
      {
        for (int j = 0; j < Nodes.Count; j++)
        {
          if (HasConnectionFrom(i, j))
          {
            Tuple<int, int> first = FindNodeCoords(layout, i);
            Tuple<int, int> second = FindNodeCoords(layout, j);
            int dx = first.Item1 - second.Item1;
            int dy = first.Item2 - second.Item2;
            double len = Math.Sqrt(dx * dx + dy * dy);

            if (len < 1.01 && IsPreferedDirection(dx, dy))
            {
              len = 0.9;
            }
            sum += len;
          }
        }
      }
      return sum;
    }

    int FindMinR(LayoutInstance layout, Tuple<int, int> index1, Tuple<int, int> index2)
    {
      int[,] p = new int[ColumnsCount, RowsCount];
      for (int i = 0; i < ColumnsCount; i++)
      {
        for (int j = 0; j < RowsCount; j++)
        {
          p[i, j] = layout.field[i, j] == -1 ? -1 : -2;
        }
      }

      int n = 0;
      p[index1.Item1, index1.Item2] = 0;

      for (int k = 0; k < ColumnsCount*RowsCount; k++)
      {
        if (p[index2.Item1, index2.Item2] == n)
          return n;

        bool flag = false;
        for (int i = 0; i < ColumnsCount; i++)
        {
          for (int j = 0; j < RowsCount; j++)
          {
            if (p[i, j] == n)
            {
              if (i > 0 && p[i - 1, j] == -2)
              {
                p[i - 1, j] = n;
                flag = true;
              }
              if (i < ColumnsCount-1 && p[i + 1, j] == -2)
              {
                p[i + 1, j] = n;
                flag = true;
              }
              if (j > 0 && p[i, j - 1] == -2)
              {
                p[i, j - 1] = n;
                flag = true;
              }
              if (j < RowsCount-1 && p[i, j + 1] == -2)
              {
                p[i, j + 1] = n;
                flag = true;
              }
            } 
          }
        }

        if (!flag)
          return 1000;

        n++;
      }

      return int.MaxValue;
    }

    /// <summary>
    /// rx and ry are source minus target. Each mode accepts one sign of rx and rejects one sign of
    /// ry, with zero allowed on both axes. Values outside the four modes give false.
    /// </summary>
    bool IsPreferedDirection(int rx, int ry)
    {
      switch (PreferedDirection)
      {
        case PreferedLayoutDirection.FarFar:
          return rx <= 0 && !(ry > 0);
        case PreferedLayoutDirection.FarNear:
          return rx >= 0 && !(ry > 0);
        case PreferedLayoutDirection.NearFar:
          return rx <= 0 && !(ry < 0);
        case PreferedLayoutDirection.NearNear:
          return rx >= 0 && !(ry < 0);
      }

      return false;
    }

    /// <summary>
    /// Writes into destination a copy of source with two random cells exchanged, then rescores it.
    /// The two cells may coincide or be empty, which leaves the grid unchanged or just moves one
    /// node. The second cell stays in the first cell's row unless AllowChangeRow is set.
    /// </summary>
    void MutateLayout(LayoutInstance source, LayoutInstance destination)
    {
      for (int i = 0; i < ColumnsCount; i++)
      {
        for (int j = 0; j < RowsCount; j++)
        {
          destination.field[i, j] = source.field[i, j];
        }
      }

      int ind1, ind2, ind1y, ind2y;
      // Random is shared by the parallel passes, so all four draws happen inside one lock.
      lock (random)
      {
        ind1 = random.Next(0, ColumnsCount);
        ind2 = random.Next(0, ColumnsCount);
        ind1y = random.Next(0, RowsCount);
        ind2y = ind1y;
        if (AllowChangeRow)
          ind2y = random.Next(0, RowsCount);
      }

      int t = destination.field[ind1, ind1y];
      destination.field[ind1, ind1y] = destination.field[ind2, ind2y];
      destination.field[ind2, ind2y] = t;

      destination.f = F(destination);
    }

    void Swap(ref LayoutInstance currentLayout, ref LayoutInstance newLayout)
    {
      LayoutInstance t = currentLayout;
      currentLayout = newLayout;
      newLayout = t;
    }

    /// <summary>
    /// One annealing run over two reusable buffers. The temperature t falls from 1 by 0.0005 per
    /// step, which gives about 2000 steps. A better candidate is always taken; a worse one is taken
    /// with probability exp(-delta / t). For example, a cost rise of 0.5 is accepted with
    /// probability about 0.37 at t = 0.5, but only about 0.00005 at t = 0.05.
    /// </summary>
    LayoutInstance AnnealingPass()
    {
      LayoutInstance currentLayout = new LayoutInstance { field = new int[ColumnsCount, RowsCount] };
      LayoutInstance newLayout = new LayoutInstance { field = new int[ColumnsCount, RowsCount] };

      lock (random)
        CreateInitLayout(currentLayout);
      for (double t = 1.0; t > 0; t -= 0.0005)
      {
        MutateLayout(currentLayout, newLayout);

        bool moveNext = false;

        if (newLayout.f < currentLayout.f)
        {
          moveNext = true;
        }
        else
        {
          double p = Math.Exp(-(newLayout.f - currentLayout.f)/t);
          lock (random)
            moveNext = random.NextDouble() < p;
        }

        if (moveNext)
        {
          // Swapping the references makes the candidate current and turns the old current into the
          // next scratch buffer. MutateLayout overwrites that buffer completely, so no grid needs
          // copying here.
          Swap(ref currentLayout, ref newLayout);
        }
      }

      return currentLayout;
    }
  }
}
