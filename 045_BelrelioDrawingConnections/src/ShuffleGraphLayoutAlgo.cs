/*
 * Scatters each vertex at a random spot in the vertices' bounding rectangle, widened about its
 * center by IncreaseBoundsFactor. Edges are ignored, and the current positions are read only to
 * size that rectangle.
 */
using System;
using System.Linq;

using Belrelio;
using Belrelio.Diagrams;
using Belrelio.Framework;

using Vector2D = Belrelio.Vector2D;

namespace Belrelio.Drawing.Connections
{
    class ShuffleGraphLayoutAlgo : AbstractGraphLayoutAlgo<ShuffleGraphLayoutAlgoArgs>
    {
        /// <summary>
        /// One Random per instance. GraphLayoutEngine keeps a single shared instance, so successive
        /// shuffles continue one sequence.
        /// </summary>
        readonly Random random = new Random();

        #region IGraphLayoutAlgo Members

        public override ShuffleGraphLayoutAlgoArgs GetDefaultArgs(Graph graph)
        {
            return new ShuffleGraphLayoutAlgoArgs(2);
        }

        public override void ParameterizedLayout(Graph graph, ShuffleGraphLayoutAlgoArgs args)
        {
            Rectangle2D layoutBounds = Rectangle2D.BuildByPoints(graph.VertexList.Select(vertex => vertex.Point).ToArray());

            foreach (Vertex vertex in graph.VertexList)
            {
                double x = layoutBounds.Left + NextDouble(args) * layoutBounds.Width;
                double y = layoutBounds.Top + NextDouble(args) * layoutBounds.Height;

                vertex.Point = new Vector2D(x, y);
            }
        }

        private double NextDouble(ShuffleGraphLayoutAlgoArgs args)
        {
            // Returns a uniform value in [0.5 - f/2, 0.5 + f/2). With the default f = 2 that range
            // is [-0.5, 1.5), so a box 100 wide spreads points from 50 left of it to 50 past its
            // right edge.
            return 0.5 - args.IncreaseBoundsFactor / 2 + random.NextDouble() * args.IncreaseBoundsFactor;
        }

        #endregion
    }
}
