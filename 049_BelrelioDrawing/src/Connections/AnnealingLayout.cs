/*
 * Seeds the annealing search of the base class with a random placement. Prepare sizes a grid
 * slightly larger than the node count, and CreateInitLayout scatters the nodes over distinct free
 * cells before scoring the result with F.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Belrelio.Drawing.Connections
{
    /// <summary>
    /// Стандартный метод имитации отжига...
    /// </summary>
    public class AnnealingLayout : AnnealingLayoutBase
    {
        /// <summary>
        /// Подготовка
        /// </summary>
        protected override void Prepare()
        {
            // The grid always has more cells than nodes: with k nodes and n = floor(sqrt k), k is
            // below (n+1)², while (n+3)(n+1) is larger. For 10 nodes n = 3, giving 6 rows by 4
            // columns, 24 cells.
            int n = (int)Math.Floor(Math.Sqrt(Nodes.Count));

            RowsCount = n + 3;
            ColumnsCount = n + 1;
        }

        /// <summary>
        /// Сгенерировать исходный план
        /// </summary>
        /// <param name="destination"></param>
        protected override void CreateInitLayout(LayoutInstance destination)
        {
            for (int c = 0; c < ColumnsCount; c++)
            {
                for (int r = 0; r < RowsCount; r++)
                {
                    destination.field[c, r] = -1;
                }
            }

            int possibilities = RowsCount * ColumnsCount;

            for (int i = 0; i < Nodes.Count; i++)
            {
                // pos ranges over the cells still free, because possibilities drops by one per
                // placed node. SetIndex puts node i into the pos-th empty cell in column-major
                // order, so no two nodes share a cell.
                int pos = random.Next(0, possibilities);

                SetIndex(destination, i, pos);

                possibilities--;
            }

            destination.f = F(destination);
        }

        /// <summary>
        /// Установить i-ый узел в указанную позицию pos плана поиска
        /// </summary>
        /// <param name="destination"></param>
        /// <param name="i"></param>
        /// <param name="pos"></param>
        private void SetIndex(LayoutInstance destination, int i, int pos)
        {
            int cur = 0;

            for (int c = 0; c < ColumnsCount; c++)
            {
                for (int r = 0; r < RowsCount; r++)
                {
                    if (destination.field[c, r] == -1)
                    {
                        if (cur == pos)
                        {
                            destination.field[c, r] = i;
                            return; // нашли
                        }

                        cur++;
                    }
                }
            }
        }
    }
}
