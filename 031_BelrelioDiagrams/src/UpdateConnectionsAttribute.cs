/*
 * A property attribute that invalidates the owning element's layout whenever the property changes.
 * The sender is cast to Element before the call.
 */
using System;

namespace Belrelio.Diagrams
{
    [AttributeUsage(AttributeTargets.Property)]
    public class UpdateConnectionsAttribute : AutomatedPropertyExtensionAttribute
    {
        protected override void OnPropertyChanged(Automated sender, AutomatedPropertyKey property)
        {
            Element element = sender as Element;
            element.InvalidateLayout();
        }
    }
}
