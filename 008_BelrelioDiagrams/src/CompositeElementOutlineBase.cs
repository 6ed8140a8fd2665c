/*
 * Keeps a composite element's outline in step with its children. After the base initialisation it
 * subscribes to the element's child collection. Any change to that collection raises a change
 * notification for IsOutlineHasChildren, so the tree re-reads the child count.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Represents the <see cref="CompositeElement"/> to be shown in elements tree.
    /// </summary>
    public abstract class CompositeElementOutlineBase : ElementOutline
    {        
        /// <summary>
        /// Shadows the base Element with the composite view of the same designed element. It is
        /// null when the designed element does not implement ICompositeDrawingElement.
        /// </summary>
        public new ICompositeDrawingElement Element => this.DesignedElement as ICompositeDrawingElement;

        protected override void OnInit()
        {
            base.OnInit();
            this.Element.Elements.CollectionChanged += this.Elements_CollectionChanged;
        }

        private void Elements_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            this.RaisePropertyChanged(nameof(this.IsOutlineHasChildren));
        }

        public override bool IsOutlineHasChildren => this.Element.Elements.Count > 0;
    }

    [ElementOutline(typeof(CompositeElement))]
    public class CompositeElementOutline : CompositeElementOutlineBase { }
}
