/*
 * Outline entry for an element in the elements tree. After initialisation it listens to the
 * element's property changes and re-raises OutlineName when the element reports that property. It
 * always reports no children, and a level equal to the number of ancestors.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Represents the <see cref="Element"/> to be shown in elements tree.
    /// </summary>
    [ElementOutline(typeof(Element))]
    public class ElementOutline : ElementOutlineBase
    {
        protected override void OnInit()
        {
            base.OnInit();
            this.Element.PropertyChanged += this.Element_PropertyChanged;
        }        

        private void Element_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.OnElementPropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// Virtual so derived outlines can react to further property names; other names are ignored
        /// here.
        /// </summary>
        protected virtual void OnElementPropertyChanged(string propertyName)
        {
            if (propertyName == "OutlineName")
            {
                this.RaisePropertyChanged(nameof(OutlineName));
            }
        }        

        public Element Element => this.DesignedElement as Element;

        public override bool IsOutlineHasChildren => false;

        public override int OutlineLevel => this.GetLevel(this.DesignedElement);

        /// <summary>
        /// Counts parents recursively: an element with no parent is level 0, its child is 1, a
        /// grandchild is 2.
        /// </summary>
        private int GetLevel(IDrawingElement element)
        {
            if (element.Parent == null)
            {
                return 0;
            }
            return this.GetLevel(element.Parent) + 1;
        }

        public override string OutlineName => this.Element.OutlineName;
    }
}
