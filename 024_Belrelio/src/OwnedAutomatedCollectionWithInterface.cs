/*
 * Exposes an owned collection of concrete elements as an IList of an interface that those elements
 * implement. Each explicit interface member casts the incoming interface value to the element type
 * and delegates to the concrete collection. Callers that work through the interface therefore
 * reach the same storage and ownership behaviour as direct callers.
 */
using System.Collections;
using System.Collections.Generic;

namespace Belrelio
{
    public class OwnedAutomatedCollectionWithInterface<TElement, TElementInterface> : OwnedAutomatedCollection<TElement>, IList<TElementInterface>
        where TElement : Automated, TElementInterface
    {
        public OwnedAutomatedCollectionWithInterface(Automated owner): base(owner)
        {
        }

        IEnumerator<TElementInterface> IEnumerable<TElementInterface>.GetEnumerator()
        {
            foreach (TElement e in this)
            {
                yield return e;
            }
        }

        int IList<TElementInterface>.IndexOf(TElementInterface item)
        {
            // The cast throws for an interface implementation that is not a TElement. IndexOf and
            // Contains therefore throw for such items instead of returning -1 or false.
            return this.IndexOf((TElement)item);
        }

        void IList<TElementInterface>.Insert(int index, TElementInterface item)
        {
            this.Insert(index, (TElement)item);
        }

        TElementInterface IList<TElementInterface>.this[int index]
        {
            get
            {
                return this[index];
            }
            set
            {
                this[index] = (TElement)value;
            }
        }

        void ICollection<TElementInterface>.Add(TElementInterface item)
        {
            Add((TElement)item);
        }

        bool ICollection<TElementInterface>.Contains(TElementInterface item)
        {
            return this.Contains((TElement) item);
        }

        void ICollection<TElementInterface>.CopyTo(TElementInterface[] array, int arrayIndex)
        {
            // The only bounds check is the array's own. If the array has fewer than arrayIndex +
            // Count slots, the first write past its end throws, and the elements before it have
            // already been copied.
            for (int i=0; i<Count; i++)
            {
                array[arrayIndex + i] = this[i];
            }
        }

        bool ICollection<TElementInterface>.IsReadOnly
        {
            get { return false; }
        }

        bool ICollection<TElementInterface>.Remove(TElementInterface item)
        {
            // This goes to the base Remove, so the owned collection's own removal handling
            // applies.
            return base.Remove((TElement)item);
        }
    }
}
