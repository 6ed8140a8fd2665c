/*
 * Abstract base for context registrations keyed by dispatch type. Register hands the scope to Base
 * when one is defined, and the explicit interface member routes to the virtual method so overrides
 * run. The attribute pairs a class with IContextRegister.
 */
using Belrelio.Dispatch;
using System;

namespace Belrelio.Drawing
{
    public abstract class ContextRegister : InheritableStatelessImplementation<IContextRegister>, IContextRegister
    {
        public virtual void Register(IDispatchScope scope)
        {
            if (IsBaseDefined)
                Base.Register(scope);
        }

        void IContextRegister.Register(IDispatchScope scope)
        {
            Register(scope);
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ContextRegisterAttribute : TypeDispatchAttribute
    {
        public ContextRegisterAttribute(Type dispatchType)
            : base(dispatchType)
        {
        }

        public override Type InterfaceType
        {
            get { return typeof(IContextRegister); }
        }
    }
}
