using System;

namespace Belrelio
{
    /// <summary>
    /// Represents base class for automated property validators
    /// </summary>
    public abstract class AutomatedPropertyExtensionAttribute : Attribute
    {
        /// <summary>
        /// Called after value of property has been changed
        /// </summary>
        /// <param name="sender">Object whose property has been changed</param>
        /// <param name="property">Modified property</param>
        protected internal virtual void OnPropertyChanged(Automated sender, AutomatedPropertyKey property)
        {

        }
        /// <summary>
        /// Validates new value of property
        /// </summary>
        /// <param name="property">Modified property</param>
        /// <param name="newValue">New value of property</param>
        protected internal virtual void Validate(AutomatedPropertyKey property, object newValue)
        {

        }
        /// <summary>
        /// Raises property changed event for a specified property
        /// </summary>
        /// <param name="sender">Object which raises the event</param>
        /// <param name="propertyName">Name of property which will be noticed as changed</param>
        protected void RaisePropertyChanged(Automated sender, string propertyName)
        {
            // Forwards to the sender's own notification, so the named property is reported as
            // changed even though its value was not set here.
            sender.RaisePropertyChanged(propertyName);
        }
    }
}
