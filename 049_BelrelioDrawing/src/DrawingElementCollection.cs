/*
 * Lets a collection typed to one element class be used wherever the general IDrawingElement list
 * interfaces are expected. Each explicit interface member forwards to the typed members inherited
 * from OwnedAutomatedCollection, casting items to TElement on the way in.
 */
using Belrelio;
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    public class DrawingElementCollection<TElement> : OwnedAutomatedCollection<TElement>, IDrawingElementList where TElement : Belrelio.Automated, IDrawingElement
    {
        public DrawingElementCollection(Automated owner) : base(owner)
        {
        }

        IEnumerator<IDrawingElement> IEnumerable<IDrawingElement>.GetEnumerator()
        {
            foreach (var el in this)
            {
                yield return el;
            }
        }

        /// <summary>
        /// Lookups tolerate foreign items: an item of another type gives -1 here and false in
        /// Contains. Insert, Add, the indexer setter and Remove cast directly, so they throw
        /// InvalidCastException for such an item.
        /// </summary>
        int IList<IDrawingElement>.IndexOf(IDrawingElement item)
        {
            if (item is TElement)
            {
                return this.IndexOf((TElement)item);
            }
            return -1;
        }

        void IList<IDrawingElement>.Insert(int index, IDrawingElement item)
        {
            this.Insert(index, (TElement)item);
        }

        IDrawingElement IList<IDrawingElement>.this[int index]
        {
            get { return this[index]; }
            set { this[index] = (TElement)value; }
        }

        void ICollection<IDrawingElement>.Add(IDrawingElement item)
        {
            this.Add((TElement)item);
        }

        bool ICollection<IDrawingElement>.Contains(IDrawingElement item)
        {
            return (item is TElement) && this.Contains((TElement)item);
        }

        /// <summary>
        /// Writes the items in index order to array[arrayIndex], array[arrayIndex + 1] and onward.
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
            return this.Remove((TElement)item);
        }
    }

}
