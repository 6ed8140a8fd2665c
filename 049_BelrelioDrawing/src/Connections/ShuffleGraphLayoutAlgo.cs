/*
 * Scatters vertices at random over the bounding box of their current positions, enlarged around
 * its centre by IncreaseBoundsFactor.
 */
using System;
using System.Linq;

namespace Belrelio.Drawing.Connections;

class ShuffleGraphLayoutAlgo : AbstractGraphLayoutAlgo<ShuffleGraphLayoutAlgoArgs>
{
    private readonly Random random = new();

    public override ShuffleGraphLayoutAlgoArgs GetDefaultArgs(Graph graph) => new(2);

    public override void ParameterizedLayout(Graph graph, ShuffleGraphLayoutAlgoArgs args)
    {
        var rectangle = Rectangle2D.BuildByPoints(graph.VertexList.Select(vertex => vertex.Point).ToArray());
        foreach (var vertex in graph.VertexList)
        {
            var x = rectangle.Left + NextDouble(args) * rectangle.Width;
            var y = rectangle.Top + NextDouble(args) * rectangle.Height;
            vertex.Point = new Vector2D(x, y);
        }
    }

    /// <summary>
    /// Returns a uniform value in [0.5 - f/2, 0.5 + f/2); the default f = 2 gives [-0.5, 1.5),
    /// which doubles the box around its centre.
    /// </summary>
    private double NextDouble(ShuffleGraphLayoutAlgoArgs args) =>
        0.5 - args.IncreaseBoundsFactor / 2 + random.NextDouble() * args.IncreaseBoundsFactor;
}
