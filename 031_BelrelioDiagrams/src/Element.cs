using System;
using System.ComponentModel;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Base of every diagram element: a styled automated object that sits in a composite, knows
    /// its bounds and visual, and sends invalidation notices up the tree.
    /// </summary>
    public abstract class Element : StyledAutomated, IDrawingElement, ILayoutElement, INamed, ISupportOutlineName, IInvalidateNotificationReceiver, ISupportHyperlink
    {
        #region Properties
        public static readonly AutomatedPropertyKey NamePropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty(DefaultValue = "", IsNotNull = true)]
        [UpdatesProperty(nameof(OutlineName))]
        public string Name
        {
            get { return (string)GetValue(NamePropertyKey); }
            set { SetValue(NamePropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey IsVisiblePropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty(DefaultValue = true, IsNotNull = true)]
        [UpdatesVisuals(true)]
        public virtual bool IsVisible
        {
            get { return (bool)GetValue(IsVisiblePropertyKey); }
            set { SetValue(IsVisiblePropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey IsLockedPropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty(DefaultValue = false, IsNotNull = true)]
        public bool IsLocked
        {
            get { return (bool)GetValue(IsLockedPropertyKey); }
            set { SetValue(IsLockedPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey HyperlinkPropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// A link that the element opens when clicked.
        /// </summary>
        [AutomatedProperty]
        public Hyperlink Hyperlink
        {
            get { return (Hyperlink)GetValue(HyperlinkPropertyKey); }
            set { SetValue(HyperlinkPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey HyperlinkElementPropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// An element of the document that the element links to.
        /// </summary>
        [AutomatedProperty]
        public IDrawingElement HyperlinkElement
        {
            get { return (IDrawingElement)GetValue(HyperlinkElementPropertyKey); }
            set { SetValue(HyperlinkElementPropertyKey, value); }
        }

        /// <summary>
        /// The name shown in the outline: the element's name, or its type name when it has none.
        /// </summary>
        public virtual string OutlineName
        {
            get { return string.IsNullOrWhiteSpace(Name) ? GetType().Name : Name; }
        }

        /// <summary>
        /// The composite that holds this element: the owner of the collection it is in.
        /// </summary>
        public ICompositeDrawingElement Parent
        {
            get { return Owner as ICompositeDrawingElement; }
        }
        #endregion // Properties

        #region Layout
        public virtual LayoutElementGroupKind LayoutElementGroupKind
        {
            get { return LayoutElementGroupKind.Single; }
        }

        public virtual LayoutElementIgnoreKind LayoutElementIgnoreKind
        {
            get { return LayoutElementIgnoreKind.Use; }
        }

        /// <summary>
        /// Lays out what depends on this element (attached connectors, parts).
        /// </summary>
        protected internal virtual void OnLayout()
        {
        }

        /// <summary>
        /// Called when a property that moves or resizes the element changed.
        /// </summary>
        public void InvalidateLayout()
        {
            OnLayout();
        }
        #endregion // Layout

        #region Invalidation
        public event EventHandler<InvalidateNotification> Invalidated;

        public void Invalidate()
        {
            Invalidate(InvalidateMode.All);
        }

        /// <summary>
        /// Sends the notice up the tree (this element first, then its owners), then raises
        /// <see cref="Invalidated"/>.
        /// </summary>
        public void Invalidate(InvalidateMode mode)
        {
            var notification = new InvalidateNotification(this, mode);
            SendUp(notification);
            Invalidated?.Invoke(this, notification);
        }

        public void InvalidateVisuals()
        {
            Invalidate(InvalidateMode.Visuals);
        }

        void IInvalidateNotificationReceiver.OnInvalidate(InvalidateNotification notfication)
        {
            OnReceiveInvalidation(notfication);
        }

        /// <summary>
        /// Receives the invalidation notices of this element and of its descendants.
        /// </summary>
        protected virtual void OnReceiveInvalidation(InvalidateNotification notification)
        {
        }
        #endregion // Invalidation

        protected T GetValue<T>(AutomatedPropertyKey property)
        {
            return (T)GetValue(property);
        }

        protected override void OnPropertyChanged(string name)
        {
            base.OnPropertyChanged(name);
            OnPropertyChanged(new PropertyChangedEventArgs(name));
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs args)
        {
        }

        public abstract Rectangle2D GetBoundingBox();

        /// <summary>
        /// What the element shows; a composite shows its visible children in their order.
        /// </summary>
        public virtual Visual GetVisual(ITextMeasure measure)
        {
            var context = new VisualDrawingContext(measure);
            if (this is ICompositeDrawingElement composite)
            {
                foreach (var child in composite.Elements)
                {
                    if (child.IsVisible)
                        child.GetVisual(measure).Draw(context);
                }
            }
            return context.Result;
        }

        /// <summary>
        /// A composite's children are kept together (selected, moved and deleted as one).
        /// </summary>
        public virtual bool Inseparable
        {
            get { return true; }
        }

        /// <summary>
        /// The document the element is in, found up the owners; null when it is in none.
        /// </summary>
        public Document GetDocument()
        {
            Automated owner = this;
            while (owner != null && !(owner is Document))
                owner = owner.Owner;
            return owner as Document;
        }

        /// <summary>
        /// The page the element is on (the page itself for a page); null when it is on none.
        /// </summary>
        public Page GetPage()
        {
            Automated owner = this;
            while (owner != null && !(owner is Page))
                owner = owner.Owner;
            return owner as Page;
        }
    }
}
