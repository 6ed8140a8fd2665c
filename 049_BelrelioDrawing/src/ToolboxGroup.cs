namespace Belrelio.Drawing
{
    /// <summary>
    /// A group holds categories. IsVisible notifies only when its value actually changes.
    /// </summary>
    public class ToolboxGroup : ToolboxCompositeObject<ToolboxCategory>
    {
        private bool isVisible;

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
    }
}
