namespace Belrelio.Drawing
{
    /// <summary>
    /// Представляет категорию в палитре элементов
    /// </summary>
    public class ToolboxCategory : ToolboxCompositeObject<ToolboxItem>
    {
        /// <summary>
        /// A category holds toolbox items and belongs to a group.
        /// </summary>
        public ToolboxCategory(string name, string caption)
            : base(name, caption)
        {
        }
    }
}
