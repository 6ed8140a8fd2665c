/*
 * An owned collection of drawing elements that also exposes itself through the
 * IList<IDrawingElement> members of IDrawingElementList. Each explicit member converts between
 * IDrawingElement and TElement by casting and then forwards to the base collection. As a result,
 * changes made through the interface still pass through the OwnedCoreCollection and CoreCollection
 * overrides, so they set ownership and notify the owner.
 */
using System.Collections;
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    public class DrawingElementCoreCollection<TElement> : OwnedCoreCollection<TElement>, IDrawingElementList where TElement : CoreObject, IDrawingElement
    {
        public DrawingElementCoreCollection(CoreObject owner)
            : base(owner)
        {
        }

        #region Implementation of IEnumerable

        /// <summary>
        /// Yields the stored elements in order, upcast to the interface.
        /// </summary>
        IEnumerator<IDrawingElement> IEnumerable<IDrawingElement>.GetEnumerator()
        {
            foreach (TElement element in this)
            {
                yield return element;
            }
        }

        #endregion

        #region Implementation of IList<TElementInterface>

        int IList<IDrawingElement>.IndexOf(IDrawingElement item)
        {
            // A direct cast is used, so an IDrawingElement that is not a TElement throws
            // InvalidCastException instead of returning -1. The same holds for Insert, the indexer
            // setter, Add, Contains and Remove.
            return base.IndexOf((TElement)item);
        }

        void IList<IDrawingElement>.Insert(int index, IDrawingElement item)
        {
            // Goes through InsertItem, so the item is given this collection's owner and
            // OnElementAdded fires.
            base.Insert(index, (TElement)item);
        }

        IDrawingElement IList<IDrawingElement>.this[int index]
        {
            get { return this[index]; }
            // Goes through SetItem, so the replaced element loses its owner before the new one
            // gains it.
            set { this[index] = (TElement)value; }
        }

        #endregion

        #region Implementation of ICollection<TElementInterface>

        void ICollection<IDrawingElement>.Add(IDrawingElement item)
        {
            base.Add((TElement)item);
        }

        bool ICollection<IDrawingElement>.Contains(IDrawingElement item)
        {
            return base.Contains((TElement)item);
        }

        /// <summary>
        /// Copies one element at a time with no length check up front. If the array is too short,
        /// an IndexOutOfRangeException is thrown after the earlier slots have already been written.
        /// </summary>
        void ICollection<IDrawingElement>.CopyTo(IDrawingElement[] array, int arrayIndex)
        {
            for (int i = 0; i < Count; i++)
            {
                array[arrayIndex + i] = this[i];
            }
        }

        bool ICollection<IDrawingElement>.IsReadOnly
        {
            get { return false; }
        }

        bool ICollection<IDrawingElement>.Remove(IDrawingElement item)
        {
            return base.Remove((TElement)item);
        }

        #endregion
    }
}
