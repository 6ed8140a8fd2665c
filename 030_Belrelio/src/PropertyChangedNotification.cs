namespace Belrelio
{
    /// <summary>
    /// Describes notification about property changed
    /// </summary>
    public class PropertyChangedNotification : ChangesNotification
    {
        /// <summary>
        /// The argument order puts the new value before the old one, and the receiver call keeps
        /// that same order.
        /// </summary>
        public PropertyChangedNotification(Automated source, AutomatedPropertyKey property, object newValue, object oldValue)
        {
            Source = source;
            Property = property;
            NewValue = newValue;
            OldValue = oldValue;
        }
        /// <summary>
        /// Gets object that raised notification
        /// </summary>
        public Automated Source
        {
            get;
            private set;
        }
        /// <summary>
        /// Gets property that has been changed
        /// </summary>
        public AutomatedPropertyKey Property
        {
            get;
            private set;
        }
        /// <summary>
        /// Gets new value of property
        /// </summary>
        public object NewValue
        {
            get;
            private set;
        }
        /// <summary>
        /// Gets old value of property
        /// </summary>
        public object OldValue
        {
            get;
            private set;
        }

        /// <summary>
        /// Dispatches the change to the receiver's property handler.
        /// </summary>
        protected override void ReceiveOverride(IChangesReceiver receiver)
        {
            // Delivers the stored snapshot, so the receiver gets the values as they were when the
            // notification was built.
            receiver.NotifyPropertyChanged(Source, Property, NewValue, OldValue);
        }
    }
}
