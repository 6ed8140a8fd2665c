/*
 * Internal contract for algorithms that lay out a Graph according to GraphLayoutAlgoArgs.
 */
namespace Belrelio.Drawing.Connections
{
    internal interface IGraphLayoutAlgo
    {
        void Layout(Graph graph, GraphLayoutAlgoArgs args);
    }
}
