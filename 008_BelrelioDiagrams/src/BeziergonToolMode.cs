namespace Belrelio.Diagrams
{
    /// <summary>
    /// Beziergon tool modes.
    /// </summary>
    internal enum BeziergonToolMode
    {
        /// <summary>
        /// No tool mode.
        /// </summary>
        None,

        /// <summary>
        /// Move beziergon points.
        /// </summary>
        MovePoints,

        /// <summary>
        /// Move beziergon.
        /// </summary>
        MoveBeziergon
    }
}
