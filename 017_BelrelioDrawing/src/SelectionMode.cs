namespace Belrelio.Drawing
{
    /// <summary>
    /// Specifies how an object or set of objects can be created: by replacing existing selection, 
    /// by means of adding to existing selection, removing from existing selection or by xor-ing with existing selection.
    /// </summary>
    public enum SelectionMode
    {
        /// <summary>
        /// Element is added to selection.
        /// </summary>
        Add,

        /// <summary>
        /// Element is removed from selection.
        /// </summary>
        Remove,

        /// <summary>
        /// Elements replace existing selection.
        /// </summary>
        Replace,

        /// <summary>
        /// New elements are exor'ed with existing ones.
        /// </summary>
        Xor
    }
}
