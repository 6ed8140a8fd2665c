/*
 * Provides the starting grid for the annealing search of the base class from a topological
 * layering of the nodes. Prepare sizes the grid to one row per layer and to as many columns as the
 * widest layer. CreateInitLayout then puts each layer's nodes left to right in its own row and
 * scores the result with F.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Belrelio.Drawing.Connections
{
    /// <summary>
    /// Метод имитации отжига для иерархического потокового layout
    /// </summary>
    public class AnnealingFlowLayout : AnnealingLayoutBase
    {
        /// <summary>
        /// Layers built by Prepare and kept for CreateInitLayout; layers[r] becomes grid row r.
        /// </summary>
        private List<List<INode>> layers;

        /// <summary>
        /// Подготовка
        /// </summary>
        protected override void Prepare()
        {
            layers = TopologicSort();

            RowsCount = layers.Count;
            ColumnsCount = layers.Select(layer => layer.Count).Max();
        }

        /// <summary>
        /// Создать исходную компоновку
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

            for (int r = 0; r < RowsCount; r++)
            {
                List<INode> layer = layers[r];

                for (int c = 0; c < layer.Count; c++)
                {
                    destination.field[c, r] = Nodes.IndexOf(layer[c]);
                }
            }

            destination.f = F(destination);
        }
    }
}
