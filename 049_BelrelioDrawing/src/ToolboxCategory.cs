/*
 * A stored toolbox category that holds ToolboxItem entries. Source is saved with it, while
 * IsExternal, IsLoaded and IsLoading have no StoredProperty attribute and hold runtime state only.
 * EnsureInit passes the container to each item in turn.
 */
using Belrelio.Serialization;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Представляет категорию в палитре элементов
    /// </summary>
    [StoredClass("Drawing.ToolboxCategory")]
    public class ToolboxCategory : ToolboxCompositeObject<ToolboxItem>
    {
        public ToolboxCategory() { }

        public ToolboxCategory(string name, string caption)
            : base(name, caption)
        {
        }

        [StoredProperty]
        public string Source { get; set; }

        public void EnsureInit(IContainer container)
        {
            foreach (var item in Items)
            {
                item.EnsureInit(container);
            }
        }

        public bool IsExternal { get; set; }

        public bool IsLoaded { get; set; }

        public bool IsLoading { get; set; }
    }
}
