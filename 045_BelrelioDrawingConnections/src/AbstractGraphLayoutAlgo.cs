/*
 * Adapts the untyped IGraphLayoutAlgo calls to a typed argument class T. Both Layout overloads end
 * in ParameterizedLayout, and args that are missing or of the wrong type are replaced by
 * GetDefaultArgs.
 */
using Belrelio;
using Belrelio.Diagrams;
using Belrelio.Diagrams.FlowCharts;
using Belrelio.Framework;

using Vector2D = Belrelio.Vector2D;

namespace Belrelio.Drawing.Connections
{
    abstract class AbstractGraphLayoutAlgo<T> : IGraphLayoutAlgo
    where T : GraphLayoutAlgoArgs
    {
        #region IGraphLayoutAlgo Members

        public abstract T GetDefaultArgs(Graph graph);

        public void Layout(Graph graph)
        {
            Layout(graph, (GraphLayoutAlgoArgs)GetDefaultArgs(graph));
        }

        public void Layout(Graph graph, GraphLayoutAlgoArgs args)
        {
            // A null args object, or one of another args type, gives null here, so the defaults
            // for this graph are used instead.
            T p = args as T;

            if (p == null)
                p = GetDefaultArgs(graph);

            ParameterizedLayout(graph, p);
        }

        public abstract void ParameterizedLayout(Graph graph, T args);

        #endregion
    }
}
