/*
 * Base for an element that owns a child collection, stored as "Shapes", and passes its style
 * provider and layout pass down to each child. Added children get the current style provider. Any
 * change to the collection invalidates draw and measure, then calls OnElementsCollectionChanged
 * for subclasses. The non-generic variant fixes T to Element.
 */
using System.Collections.Specialized;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;

namespace Belrelio.Diagrams
{
    public abstract class CompositeElement<T> : Connectable, ICompositeDrawingElement 
        where T : Element
    {
        private DrawingElementCollection<T> elements;

        public CompositeElement()
        {
            elements = new DrawingElementCollection<T>(this);
            elements.CollectionChanged += elements_CollectionChanged;
        }

        [StoredProperty("Shapes")]
        public DrawingElementCollection<T> Elements
        {
            get { return elements; }
        }

        IDrawingElementList ICompositeDrawingElement.Elements
        {
            get { return Elements; }
        }

        protected virtual void OnElementsCollectionChanged()
        {
        }

        public override void AttachStylesProvider(IStyleProvider provider)
        {
            base.AttachStylesProvider(provider);
            foreach (var e in Elements)
            {
                e.AttachStylesProvider(provider);
            }
        }        

        protected internal override void OnLayout()
        {
            base.OnLayout();
            foreach (var e in Elements)
            {
                e.OnLayout();
            }
        }

        private void elements_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                // Only Add attaches the provider; other actions, such as Remove, Replace or Reset,
                // go straight to invalidation.
                case NotifyCollectionChangedAction.Add:                    
                    foreach (var item in e.NewItems)
                    {
                        // NewItems is untyped; the T : Element constraint makes this cast hold.
                        var elem = (Element)item;
                        elem.AttachStylesProvider(StyleProvider);
                    }
                    break;
            }

            Invalidate(InvalidateMode.Draw | InvalidateMode.Measure);
            // Subclass hook runs after the invalidation has been requested.
            OnElementsCollectionChanged();
        }
    }

    public abstract class CompositeElement : CompositeElement<Element>
    {
        
    }
}
