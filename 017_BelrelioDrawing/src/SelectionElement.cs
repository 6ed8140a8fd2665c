using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Belrelio.Dispatch;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Represents selection <see cref="IDrawingElement"/>.
    /// Contains <see cref="Elements"/> that selected at moment.
    /// </summary>
    public sealed class SelectionElement : Observable, IDrawingElement, ISupportExtensions
    {
        /// <summary>
        /// Elements that selected at moment.
        /// </summary>
        private List<IDrawingElement> internalElements;

        /// <summary>
        /// Elements that selected at moment. Sync with internalElements.
        /// </summary>
        private ReadOnlyCollection<IDrawingElement> elements;

        /// <summary>
        /// Creates instance of <see cref="SelectionElement"/> with specified <see cref="IDrawingElement"/>s collection.
        /// </summary>
        /// <param name="elements">Collection of <see cref="IDrawingElement"/>.</param>
        public SelectionElement(IEnumerable<IDrawingElement> elements)
        {
            // The input is copied, so later changes to the source sequence do not alter this
            // selection.
            internalElements = new List<IDrawingElement>(elements);
            this.elements = new ReadOnlyCollection<IDrawingElement>(internalElements);
            Subscribe();
        }

        /// <summary>
        /// Subscribe to <see cref="Elements"/>.
        /// </summary>
        private void Subscribe()
        {
            foreach (var e in Elements)
            {
                // Every element must derive from Automated, because the cast result is used
                // without a null check.
                e.Invalidated += element_Invalidated;
                (e as Automated).PropertyChanged += element_PropertyChanged;
            }
        }

        /// <summary>
        /// Unsubscribe from <see cref="Elements"/>.
        /// </summary>
        public void Cleanup()
        {
            foreach (var e in Elements)
            {
                e.Invalidated -= element_Invalidated;
                (e as Automated).PropertyChanged -= element_PropertyChanged;
            }
        }

        /// <summary>
        /// Subscriber to Invalidate changed. Susbcribe to <see cref="IDrawingElement"/>'s.
        /// </summary>
        private void element_Invalidated(object sender, InvalidateNotification e)
        {
            // Only bounding-box changes are relayed; other invalidations are dropped.
            if (e.BoundingBoxInvalidated)
                Invalidate();
        }

        /// <summary>
        /// Subscriber to PropertyChanged. Susbcribe to <see cref="IDrawingElement"/>'s.
        /// </summary>
        private void element_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Element property changes are raised on the selection with the same property name.
            RaisePropertyChanged(e.PropertyName);
        }

        /// <inheritdoc />
        public event EventHandler<InvalidateNotification> Invalidated;

        /// <summary>
        /// Internal invalidate implementation.
        /// </summary>
        private void Invalidate()
        {
            Invalidated?.Invoke(this, new InvalidateNotification(this, InvalidateMode.Bounds));
        }

        /// <inheritdoc />
        public IList<IDrawingElement> Elements
        {
            get { return elements; }
        }

        /// <inheritdoc />
        public ICompositeDrawingElement Parent { get { throw new NotImplementedException(); } }

        #region Interface implementation

        /// <inheritdoc />
        public Rectangle2D GetBoundingBox()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Draws the selection using specified <see cref="IDrawingContext"/>.
        /// </summary>
        /// <param name="context"></param>
        public void Draw(IDrawingContext context)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public Visual GetVisual(ITextMeasure measure)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public bool IsVisible
        {
            get => true;
            set
            {
            }
        }

        /// <inheritdoc />
        public bool IsLocked
        {
            // The selection counts as locked if any of its elements is locked; the setter ignores
            // assignments.
            get => internalElements.Any(element => element.IsLocked);
            set
            {
            }
        }

        #endregion

        /// <summary>
        /// Manages addition extended properties.
        /// </summary>
        private Dictionary<Type, object> extensions;

        /// <inheritdoc/>
        object ISupportExtensions.GetExtension(Type extensionType, Func<object, object> createExtension)
        {
            if (extensions == null)
                extensions = new Dictionary<Type, object>();
            // One extension is created per type and then reused for the life of this selection.
            return extensions.GetOrCreate(extensionType, t => createExtension(this));
        }
    }
}
