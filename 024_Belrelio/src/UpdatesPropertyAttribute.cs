/*
 * Lets one property announce another as changed: whenever the decorated property changes, a change
 * is raised for PropertyName on the same object, and several attributes can be stacked for several
 * names.
 */
using System;

namespace Belrelio
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple=true)]
    public class UpdatesPropertyAttribute : AutomatedPropertyExtensionAttribute
    {
        public UpdatesPropertyAttribute(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; private set; }

        protected internal override void OnPropertyChanged(Automated sender, AutomatedPropertyKey property)
        {
            RaisePropertyChanged(sender, PropertyName);
        }
    }
}
