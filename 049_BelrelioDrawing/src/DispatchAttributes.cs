namespace Belrelio.Drawing
{
    using System;
    using Belrelio.Dispatch;

    /// <summary>
    /// Register a smart tags provider.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class SmartTagsProviderAttribute : TypeDispatchAttribute
    {
        /// <summary>Initializes a new instance of the <see cref="SmartTagsProviderAttribute"/> class.</summary>
        /// <param name="dispatchType">Dispatch type.</param>
        public SmartTagsProviderAttribute(Type dispatchType)
            : base(dispatchType)
        {
        }

        /// <summary>Gets registered interface type.</summary>
        public override Type InterfaceType
        {
            get
            {
                return typeof(ISmartTagsProvider);
            }
        }
    }

    /// <summary>
    /// Register a context register.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ContextRegisterAttribute : TypeDispatchAttribute
    {
        /// <summary>Initializes a new instance of the <see cref="ContextRegisterAttribute"/> class.</summary>
        /// <param name="dispatchType">Dispatch type.</param>
        public ContextRegisterAttribute(Type dispatchType)
            : base(dispatchType)
        {
        }

        /// <summary>Gets registered interface type.</summary>
        public override Type InterfaceType
        {
            get
            {
                return typeof(IContextRegister);
            }
        }
    }
}
