/*
 * A generic form of the owned collection that also implements IList<TElementInterface>. Each
 * explicit member casts between the interface and TElement and forwards to the base collection, so
 * ownership changes and owner notifications still apply. Because TElement must derive from
 * CoreObject and implement TElementInterface, the upcasts in the enumerator, the getter and CopyTo
 * always succeed.
 */
using System.Collections;
using System.Collections.Generic;

namespace Belrelio
{
    public class OwnedCoreCollectionWithInterface<TElement, TElementInterface>: OwnedCoreCollection<TElement>, IList<TElementInterface> where TElement:CoreObject, TElementInterface
    {
        public OwnedCoreCollectionWithInterface(CoreObject owner) : base(owner)
        {
        }

        #region Implementation of IEnumerable

        IEnumerator<TElementInterface> IEnumerable<TElementInterface>.GetEnumerator()
        {
            foreach (TElement element in this)
            {
                yield return element;
            }
        }

        #endregion

        #region Implementation of IList<TElementInterface>

        /// <summary>
        /// A direct cast is used: an interface instance that is not a TElement throws
        /// InvalidCastException here and in Insert, the setter, Add, Contains and Remove. A null
        /// reference passes the cast.
        /// </summary>
        int IList<TElementInterface>.IndexOf(TElementInterface item)
        {
            return base.IndexOf((TElement) item);
        }

        void IList<TElementInterface>.Insert(int index, TElementInterface item)
        {
            base.Insert(index, (TElement) item);
        }

        TElementInterface IList<TElementInterface>.this[int index]
        {
            get { return this[index]; }
            // Routes through SetItem, which unowns the old element and owns the new one.
            set { this[index] = (TElement) value; }
        }

        #endregion

        #region Implementation of ICollection<TElementInterface>

        void ICollection<TElementInterface>.Add(TElementInterface item)
        {
            base.Add((TElement) item);
        }

        bool ICollection<TElementInterface>.Contains(TElementInterface item)
        {
            return base.Contains((TElement) item);
        }

        void ICollection<TElementInterface>.CopyTo(TElementInterface[] array, int arrayIndex)
        {
            // Writes element by element without checking the array length first. A short array
            // throws partway through, after some slots are filled.
            for(int i =0; i<Count; i++)
            {
                array[arrayIndex + i] = this[i];
            }
        }

        bool ICollection<TElementInterface>.IsReadOnly
        {
            // Always false: the collection accepts edits through this interface.
            get { return false; }
        }

        bool ICollection<TElementInterface>.Remove(TElementInterface item)
        {
            return base.Remove((TElement) item);
        }
 
        #endregion
    }
}
