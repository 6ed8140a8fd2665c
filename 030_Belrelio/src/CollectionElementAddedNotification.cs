/*
 * A change notification for an element added to an IList. It carries the collection, element and
 * index stored by its base class, and on delivery passes all three to the receiver's
 * NotifyElementAdded.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Belrelio
{
    /// <summary>
    /// Describes notification about element added to collection
    /// </summary>
    public class CollectionElementAddedNotification : CollectionChangedNotification
    {
        #region Constructors

        public CollectionElementAddedNotification(IList collection, object element, int index)
            : base(collection, element, index)
        {

        }

        #endregion

        #region Methods

        protected override void ReceiveOverride(IChangesReceiver receiver)
        {
            receiver.NotifyElementAdded(Collection, Element, Index);
        }

        #endregion
    }
}
