/*
 * An attribute that carries a dispatch type for the type dispatch mechanism and reports
 * ISnapLinesProvider as the interface it provides.
 */
using System;
using Belrelio.Dispatch;

namespace Belrelio.Drawing
{
    public class SnapLinesProviderAttribute : TypeDispatchAttribute
    {
        public SnapLinesProviderAttribute(Type dispatchType)
            : base(dispatchType)
        {
        }

        public override Type InterfaceType
        {
            get { return typeof(ISnapLinesProvider); }
        }
    }
}
