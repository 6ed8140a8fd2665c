/*
 * Places vertices into a rectangular table, row-major when Direction is Vertical and column-major
 * otherwise, with CellLineSize cells per line. Each row is as tall as its tallest vertex and each
 * column as wide as its widest. Centers are spaced by half sizes plus Spacing. The whole table is
 * then shifted so that the graph's center point stays where it was.
 */
#region ">> [ Using namespaces ]"
using System;
using System.Linq;
using Belrelio;

#endregion

namespace Belrelio.Drawing.Connections
{
	internal class CellGraphLayoutAlgoArgs : GraphLayoutAlgoArgs
	{
		public Direction Direction { get; set; }
		public Vector2D Spacing { get; set; }
		public int CellLineSize { get; set; }

		public CellGraphLayoutAlgoArgs(Direction direction, Vector2D spacing, int cellLineSize)
		{
			this.Direction = direction;
			this.Spacing = spacing;
			CellLineSize = cellLineSize;
		}
	}
    
	/// <summary>
	///		Implements cell layout algorithm that arranges elements
	///		in grid-like structure 
	/// </summary>    
	internal class CellGraphLayoutAlgo : AbstractGraphLayoutAlgo<CellGraphLayoutAlgoArgs>
	{
		/// <summary>
		/// Defaults to Vertical filling, 20 units of spacing on both axes and 5 cells per line.
		/// </summary>
		public override CellGraphLayoutAlgoArgs GetDefaultArgs(Graph graph)
		{
			return new CellGraphLayoutAlgoArgs(
				Direction.Vertical,
				new Vector2D(20.0, 20.0), 5);
		}

		public override void ParameterizedLayout(Graph graph, CellGraphLayoutAlgoArgs args)
		{
			int n = graph.VertexCount;
			Vector2D center = graph.CalcCenterPoint();

			Vertex[,] cells;
			int fieldCount, primeCount;

			// Assumes CellLineSize is positive. The other count is rounded up; for example, 7
			// vertices with 5 per line give 2 rows, and vertex 6 goes to row 1, column 1.
			if (args.Direction == Direction.Vertical)
			{
				primeCount = args.CellLineSize;
				fieldCount = (n + args.CellLineSize - 1) / args.CellLineSize;
                
				cells = new Vertex[fieldCount, primeCount];

				for (int i = 0; i < n; i++)
				{
					cells[i / primeCount, i % primeCount] = graph.VertexList[i];
				}
			}
			else
			{
				fieldCount = args.CellLineSize;
				primeCount = (n + args.CellLineSize - 1) / args.CellLineSize;
                
				cells = new Vertex[fieldCount, primeCount];

				for (int i = 0; i < n; i++)
				{
					cells[i % fieldCount, i / fieldCount] = graph.VertexList[i];
				}
			}

			double[] maxPrimeWidth = new double[primeCount],
				maxFieldHeight = new double[fieldCount];

			for (int i = 0; i < fieldCount; i++)
			{
				for (int j = 0; j < primeCount; j++)
				{
					if (cells[i, j] != null)
					{
						maxFieldHeight[i] = Math.Max(maxFieldHeight[i], cells[i, j].Height);
						maxPrimeWidth[j] = Math.Max(maxPrimeWidth[j], cells[i, j].Width);
					}
				}
			}
            
			double[] dx = new double[primeCount], dy = new double[fieldCount];
            
			for (int i = 1; i < fieldCount; i++)
			{
				// Consecutive row centers are apart by half of each row's height plus the spacing.
				// For example, heights 30 and 50 with spacing 20 give 15 + 20 + 25 = 60.
				dy[i] = dy[i - 1] + maxFieldHeight[i - 1] / 2.0 + args.Spacing.Y
					+ maxFieldHeight[i] / 2.0;
			}

			for (int i = 1; i < primeCount; i++)
			{
				dx[i] = dx[i - 1] + maxPrimeWidth[i - 1] / 2.0 + args.Spacing.X +
					maxPrimeWidth[i] / 2.0;
			}

			for (int i = 0; i < fieldCount; i++)
			{
				for (int j = 0; j < primeCount; j++)
				{
					if (cells[i, j] != null)
					{
						cells[i, j].Point = new Vector2D(dx[j], dy[i]);
					}
				}
			}

			// The center is measured again after placement, so that the offset restores the
			// original center.
			var newCenter = graph.CalcCenterPoint();

			foreach (var vertex in graph.VertexList)
			{
				vertex.Point += center - newCenter;
			}
		}
	}
}
