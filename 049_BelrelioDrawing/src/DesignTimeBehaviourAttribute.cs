/*
 * A class-level attribute that ties the marked type to dispatchType, with dispatch through the
 * IDesignTimeBehaviour interface.
 */
using System;
using Belrelio.Dispatch;

namespace Belrelio.Drawing
{
    [AttributeUsage(AttributeTargets.Class)]
    public class DesignTimeBehaviourAttribute : TypeDispatchAttribute
    {
        public DesignTimeBehaviourAttribute(Type dispatchType)
            : base(dispatchType)
        {
        }

        public override Type InterfaceType
        {
            get { return typeof (IDesignTimeBehaviour); }
        }
    }
}
