/*
 * Marks a class as the IAdornerUIProvider implementation for the adorner type passed in, as each
 * provider here applies it.
 */
using System;
using Belrelio.Drawing.DesignTime;
using Belrelio.Dispatch;

namespace Belrelio.Drawing.DesignTime
{
    public sealed class AdornerUIProviderAttribute : TypeDispatchAttribute
    {
        public AdornerUIProviderAttribute(Type dispatchType) : base(dispatchType) { }
        public override Type InterfaceType { get { return typeof(IAdornerUIProvider); } }
    }
}
