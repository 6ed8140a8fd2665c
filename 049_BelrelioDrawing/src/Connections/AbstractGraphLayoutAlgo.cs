using System.Runtime.CompilerServices;

namespace Belrelio.Drawing.Connections
{
    /// <summary>
    /// Алгоритм выравнивания элементов
    /// </summary>
    /// <typeparam name="T"></typeparam>
    internal abstract class AbstractGraphLayoutAlgo<T> : IGraphLayoutAlgo where T : GraphLayoutAlgoArgs
    {
        /// <summary>
        /// Получить аргументы по умолчанию
        /// </summary>
        /// <returns></returns>
        public abstract T GetDefaultArgs(Graph graph);

        /// <summary>
        /// Выполнить с заданными аргументами
        /// </summary>
        /// <param name="graph"></param>
        /// <param name="args"></param>
        public abstract void ParameterizedLayout(Graph graph, T args);

        /// <summary>
        /// Выполнить по умолчанию
        /// </summary>
        /// <param name="graph"></param>
        public void Layout(Graph graph)
        {
            // This overload passes the default arguments straight through; the overload below
            // would also fall back to them.
            Layout(graph, GetDefaultArgs(graph));
        }

        /// <summary>
        /// Выполнить
        /// </summary>
        /// <param name="graph"></param>
        /// <param name="args"></param>
        public void Layout(Graph graph, GraphLayoutAlgoArgs args)
        {
            // Arguments of the wrong type, or null, are not an error: they are silently replaced
            // by the defaults for this algorithm.
            var parametrized = args as T;
            if (parametrized == null)
                parametrized = GetDefaultArgs(graph);

            ParameterizedLayout(graph, parametrized);
        }
    }
}
