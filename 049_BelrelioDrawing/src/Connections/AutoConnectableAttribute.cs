/*
 * Class attribute that hands a dispatch type to TypeDispatchAttribute and reports IAutoConnectable
 * as the interface it is for.
 */
using Belrelio.Dispatch;
using System;

namespace Belrelio.Drawing.Connections
{
    [AttributeUsage(AttributeTargets.Class)]
    public class AutoConnectableAttribute : TypeDispatchAttribute
    {
        public AutoConnectableAttribute(Type dispatchType) : base(dispatchType)
        {
        }

        public override Type InterfaceType => typeof(IAutoConnectable);
    }
}
