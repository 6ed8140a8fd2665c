using System;
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    /// <summary>
    /// This class used to notify the container, that the element selection is changed
    /// During this changes the event raises, allows to container to correct selection or
    /// send message to user that this selection is invalid.
    /// </summary>
    public class ValidateSelectionEventArgs : EventArgs
    {
        /// <summary>
        /// Handlers add rejected items to this list; it is never null.
        /// </summary>
        private List<object> invalidItems = new List<object>();
        public List<object> InvalidItems { get { return invalidItems; } }
    }
}
