/*
 * Wraps a set of drawing elements as a single IDrawingElement so they can be handled as one
 * selection. The constructor copies the elements and subscribes to each one's Invalidated and
 * PropertyChanged events. Bounding-box changes come back out as a position invalidation of the
 * selection, and property changes are raised again under the same name. Cleanup removes those
 * handlers and has to be called once the selection is no longer used. Parent, GetBoundingBox and
 * Draw throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;
using Belrelio.Commands;
using System.Windows;
using System.Windows.Controls;
using Belrelio.Dispatch;
using System.Windows.Media;
using System.Windows.Controls.Primitives;

namespace Belrelio.Drawing
{
    public sealed class SelectionElement : Observable, IDrawingElement, ISupportExtensions
    {
        private List<IDrawingElement> internalElements;
        private ReadOnlyCollection<IDrawingElement> elements;
        
        public SelectionElement(IEnumerable<IDrawingElement> elements)
        {
            // The sequence is copied, so later changes to the caller's collection do not change
            // this selection; outside code only sees the read-only view.
            internalElements = new List<IDrawingElement>(elements);
            this.elements = new ReadOnlyCollection<IDrawingElement>(internalElements);
            
            Subscribe();
        }

        /// <summary>
        /// Every element must also be an Automated, because the cast result is used directly and a
        /// null from as would throw here.
        /// </summary>
        private void Subscribe()
        {
            foreach (var element in Elements)
            {
                element.Invalidated += new EventHandler<InvalidateNotification>(element_Invalidated);
                (element as Automated).PropertyChanged += new PropertyChangedEventHandler(element_PropertyChanged);
            }
        }

        /// <summary>
        /// Unsubscribes the same handlers; the new delegate instances match the ones added because
        /// removal compares target and method.
        /// </summary>
        public void Cleanup()
        {
            foreach (var element in Elements)
            {
                element.Invalidated -= new EventHandler<InvalidateNotification>(element_Invalidated);
                (element as Automated).PropertyChanged -= new PropertyChangedEventHandler(element_PropertyChanged);
            }
        }

        /// <summary>
        /// Only invalidations that touch the bounding box are passed on; other invalidations of
        /// member elements are dropped.
        /// </summary>
        void element_Invalidated(object sender, InvalidateNotification e)
        {
            if (e.BoundingBoxInvalidated)
            {
                Invalidate();
            }
        }

        /// <summary>
        /// The property name is passed through unchanged, so listeners cannot tell which member
        /// element changed.
        /// </summary>
        void element_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(e.PropertyName);
        }

        public IList<IDrawingElement> Elements { get { return elements; } }

        private void Invalidate()
        {
            if (Invalidated != null)
            {
                Invalidated(this, new InvalidateNotification(this, InvalidateMode.Position));
            }
        }

        #region IDrawingElement Members

        public ICompositeDrawingElement Parent
        {
            get { throw new NotSupportedException(); }
        }

        public Rectangle2D GetBoundingBox()
        {
            throw new NotSupportedException();
        }

        public void Draw(IDrawingContext context)
        {
            throw new NotSupportedException();
        }

        public bool IsVisible
        {
            get { return true; }
        }

        /// <summary>
        /// True when at least one member is locked; an empty selection reports false.
        /// </summary>
        public bool IsLocked
        {
            get { return internalElements.Any(element => element.IsLocked); }
        }

        public event EventHandler<InvalidateNotification> Invalidated;

        #endregion

        #region ISupportExtensions Members

        /// <summary>
        /// Created on the first extension request. The factory receives this selection, not the
        /// requested type.
        /// </summary>
        private Dictionary<Type, object> extensions;

        object ISupportExtensions.GetExtension(Type extensionType, Func<object, object> createExtension)
        {
            if (extensions == null)
            {
                extensions = new Dictionary<Type, object>();
            }

            return extensions.GetOrCreate(extensionType, t => createExtension(this));
        }

       
        #endregion
    }
}
