/*
 * A stored group of categories. IsVisible calls RaisePropertyChanged only when its value actually
 * changes, and EnsureInit cascades to each category and from there to its items.
 */
using Belrelio.Serialization;

namespace Belrelio.Drawing
{
    [StoredClass("Drawing.ToolboxGroup")]
    public class ToolboxGroup : ToolboxCompositeObject<ToolboxCategory>
    {
        public ToolboxGroup() { }
        public ToolboxGroup(string name, string caption) : base(name, caption) { }

        private bool isVisible;
        public bool IsVisible { get { return isVisible;} set { if (isVisible != value){ isVisible = value; RaisePropertyChanged("IsVisible");}}}

        public void EnsureInit(IContainer container)
        {
            foreach (var item in Items)
            {
                item.EnsureInit(container);
            }
        }
    }
}
