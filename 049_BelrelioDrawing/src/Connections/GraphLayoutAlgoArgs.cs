namespace Belrelio.Drawing.Connections
{
    /// <summary>
    /// Аргументы алгоритма выравнивания графа
    /// </summary>
    internal class GraphLayoutAlgoArgs
    {
        /// <summary>
        /// Отступ элементов друг от друга в графе
        /// </summary>
        public static double DefaultIndent { get { return 40.1; } }
    }
}
