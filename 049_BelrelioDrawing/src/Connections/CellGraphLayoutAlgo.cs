/*
 * Arranges the graph's vertices in a grid in list order, with CellLineSize cells per line. Each
 * row and column is sized to its largest vertex, and everything is then shifted so the average
 * vertex centre stays where it was.
 */
using Belrelio;
using System;
using System.Linq;

namespace Belrelio.Drawing.Connections
{
    class CellGraphLayoutAlgoArgs : GraphLayoutAlgoArgs
    {
        public Direction Direction { get; set; }
        public Vector2D Spacing { get; set; }
        public int CellLineSize { get; set; }

        public CellGraphLayoutAlgoArgs(Direction direction, Vector2D spacing, int cellLineSize)
        {
            Direction = direction;
            Spacing = spacing;
            CellLineSize = cellLineSize;
        }
    }
    class CellGraphLayoutAlgo : AbstractGraphLayoutAlgo<CellGraphLayoutAlgoArgs>
    {
        public override CellGraphLayoutAlgoArgs GetDefaultArgs(Graph graph)
        {
            // Defaults: vertical filling, 20 units of spacing on each axis, five cells per line.
            return new CellGraphLayoutAlgoArgs(Direction.Vertical, new Vector2D(20, 20), 5);
        }

        public override void ParameterizedLayout(Graph graph, CellGraphLayoutAlgoArgs args)
        {
            int n = graph.VertexCount;
            Vector2D center = graph.CalcCenterPoint();
            Vertex[,] grid;
            int n1;
            int n2;
            // The first grid index is the row (Y) and the second the column (X). Vertical fills
            // rows of CellLineSize columns: with 12 vertices and size 5 there are 3 rows, and
            // vertex 7 lands in row 1, column 2. Horizontal fills columns of CellLineSize rows
            // instead. The line count is a ceiling division, so the last line may hold nulls.
            if (args.Direction == Direction.Vertical)
            {
                n2 = args.CellLineSize;
                n1 = (n + args.CellLineSize - 1) / args.CellLineSize;
                grid = new Vertex[n1, n2];
                for (int i = 0; i < n; i++)
                {
                    grid[i / n2, i % n2] = graph.VertexList[i];
                }
            }
            else 
            { 
                n1 = args.CellLineSize;
                n2 = (n + args.CellLineSize - 1) / args.CellLineSize;
                grid = new Vertex[n1, n2];
                for (int i =0;i<n;i++)
                {
                    grid[i % n1, i / n1] = graph.VertexList[i];
                }
            }

            double[] columnWidth = new double[n2];
            double[] rowHeight = new double[n1];
            for (int i = 0; i < n1; i++)
            {
                for (int j = 0; j < n2; j++)
                {
                    if (grid[i,j] != null)
                    {
                        rowHeight[i] = Math.Max(rowHeight[i], grid[i, j].Height);
                        columnWidth[j] = Math.Max(columnWidth[j],grid[i,j].Width);
                    }
                }
        
            }

            double[] posX = new double[n2];
            double[] posY = new double[n1];

            // Positions are cell centres, so adjacent centres sit half of each size plus spacing
            // apart: rows of height 10 and 30 with spacing 20 put the second row at 5 + 20 + 15 =
            // 40.
            for (int i = 1; i < n1; i++)
            {
                posY[i] = posY[i - 1] + rowHeight[i-1] / 2 + args.Spacing.Y + rowHeight[i] / 2;
            }

            for (int i = 1; i < n2; i++)
            {
                posX[i] = posX[i - 1] + columnWidth[i - 1] / 2 + args.Spacing.X + columnWidth[i] / 2;
            }

            for (int i = 0; i < n1; i++)
            {
                for (int j = 0; j < n2; j++)
                {
                    if (grid[i,j] != null)
                    {
                        grid[i, j].Point = new Vector2D(posX[j], posY[i]);
                    }
                }
            }

            // The grid starts at the origin, so shifting by the difference of the old and new mean
            // centres restores the graph's original centre.
            var newCenter = graph.CalcCenterPoint();

            foreach(var v in graph.VertexList)
            {
                v.Point += center - newCenter;
            }
        }
    }
}
