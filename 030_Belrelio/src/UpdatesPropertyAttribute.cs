/*
 * Marks a property so that, after it changes, a change notification is also raised for another
 * property named in the attribute. AllowMultiple is true, so one property can carry several of
 * these, each raising its own named property.
 */
using System;

namespace Belrelio
{
    /// <summary>
    /// Represents attribute which switches notification about dependency property manually
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple=true)]
    public class UpdatesPropertyAttribute : AutomatedPropertyExtensionAttribute
    {
        public UpdatesPropertyAttribute(string propertyName)
        {
            PropertyName = propertyName;
        }
        public string PropertyName
        {
            get;
            private set;
        }
        protected internal override void OnPropertyChanged(Automated sender, AutomatedPropertyKey property)
        {
            RaisePropertyChanged(sender, PropertyName);
        }
    }
}
