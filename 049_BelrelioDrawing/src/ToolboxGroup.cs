/*
 * A stored toolbox group of categories. IsVisible has no StoredProperty attribute and raises a
 * change notification only when its value actually changes. EnsureInit passes the container to
 * every category, and each category then passes it on to its items.
 */
using Belrelio.Serialization;

namespace Belrelio.Drawing
{
    [StoredClass("Drawing.ToolboxGroup")]
    public class ToolboxGroup : ToolboxCompositeObject<ToolboxCategory>
    {
        private bool isVisible;

        public ToolboxGroup() { }

        public ToolboxGroup(string name, string caption)
            : base(name, caption)
        {
        }

        public bool IsVisible
        {
            get { return isVisible; }
            set
            {
                if (isVisible != value)
                {
                    isVisible = value;
                    RaisePropertyChanged("IsVisible");
                }
            }
        }

        public void EnsureInit(IContainer container)
        {
            foreach (var item in Items)
            {
                item.EnsureInit(container);
            }
        }
    }
}
