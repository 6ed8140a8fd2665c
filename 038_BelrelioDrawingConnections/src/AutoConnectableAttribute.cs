/*
 * Class-level attribute that names the type handling auto-connection dispatch for the marked
 * class, and reports IAutoConnectable as the interface that dispatch serves.
 */
using System;
using Belrelio.ComponentModel;
using Belrelio.Dispatch;

namespace Belrelio.Drawing.Connections {
    [AttributeUsage(AttributeTargets.Class)]
    public class AutoConnectableAttribute : TypeDispatchAttribute {
        public AutoConnectableAttribute(Type dispatchType) :
            base(dispatchType) {
        }
        public override Type InterfaceType {
            get { return typeof(IAutoConnectable); }
        }
    }
}
