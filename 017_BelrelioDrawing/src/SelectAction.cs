namespace Belrelio.Drawing
{
    /// <summary>
    /// Defines a way of selection
    /// </summary>
    public enum SelectAction
    {
        /// <summary>
        /// Select element
        /// </summary>
        Select,

        /// <summary>
        /// Select by XOR
        /// </summary>
        SelectByXor,

        /// <summary>
        /// Element is already selected
        /// </summary>
        AlreadySelected
    }
}
