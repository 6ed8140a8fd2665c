/*
 * Provides the outline entry for elements that hold child elements. After base initialization it
 * subscribes to the element's child collection. Any change to that collection re-raises
 * IsOutlineHasChildren, which is true while at least one child exists.
 */
using Belrelio.Drawing;
using System.Collections.Specialized;

namespace Belrelio.Diagrams
{
    public abstract class CompositeElementOutlineBase : ElementOutline
    {
        /// <summary>
        /// Null when the designed element is not an ICompositeDrawingElement, so OnInit and
        /// IsOutlineHasChildren depend on this cast succeeding.
        /// </summary>
        public ICompositeDrawingElement Element => DesignedElement as ICompositeDrawingElement;

        protected override void OnInit()
        {
            base.OnInit();
            Element.Elements.CollectionChanged += Elements_CollectionChanged;
        }

        private void Elements_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RaisePropertyChanged(nameof(IsOutlineHasChildren));
        }

        public override bool IsOutlineHasChildren => Element.Elements.Count > 0;
    }
}
