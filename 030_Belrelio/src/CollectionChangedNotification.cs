using System;
using System.Collections;
using System.Collections.Generic;

namespace Belrelio
{
    /// <summary>
    /// Describes notification about collection changed
    /// </summary>
    public abstract class CollectionChangedNotification : ChangesNotification
    {
        /// <summary>
        /// Values are fixed at construction; Collection may already hold further changes by the
        /// time a receiver reads it.
        /// </summary>
        public CollectionChangedNotification(IList collection, object element, int index)
        {
            Collection = collection;
            Element = element;
            Index = index;
        }
        /// <summary>
        /// Gets collection which has been changed
        /// </summary>
        public IList Collection
        {
            get;
            private set;
        }
        /// <summary>
        /// Gets added/removed element
        /// </summary>
        public object Element
        {
            get;
            private set;
        }
        /// <summary>
        /// Gets collection item index
        /// </summary>
        public int Index
        {
            get;
            private set;
        }
    }
}
