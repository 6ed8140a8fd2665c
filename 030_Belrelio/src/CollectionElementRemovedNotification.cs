/*
 * A change notification for an element removed from an IList. Its constructor only hands the
 * collection, element and index to the base, and ReceiveOverride delivers those stored values to
 * the receiver's NotifyElementRemoved.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio
{
    /// <summary>
    /// Describes notification about element removed from collection
    /// </summary>
    public class CollectionElementRemovedNotification : CollectionChangedNotification
    {
        #region Constructors

        public CollectionElementRemovedNotification(IList collection, object element, int index)
            : base(collection, element, index)
        {

        }

        #endregion

        #region Methods

        protected override void ReceiveOverride(IChangesReceiver receiver)
        {
            receiver.NotifyElementRemoved(Collection, Element, Index);
        }

        #endregion
    }
}
