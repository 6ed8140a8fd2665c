/*
 * Marks a class for type dispatch on the given type and names ISmartTagsProvider as the interface
 * it serves.
 */
using Belrelio.Dispatch;
using System;

namespace Belrelio.Drawing
{
    [AttributeUsage(AttributeTargets.Class)]
    public class SmartTagsProviderAttribute : TypeDispatchAttribute
    {
        public SmartTagsProviderAttribute(Type dispatchType) : base(dispatchType) { }

        public override Type InterfaceType
        {
            get { return typeof(ISmartTagsProvider); }
        }
    }
}
