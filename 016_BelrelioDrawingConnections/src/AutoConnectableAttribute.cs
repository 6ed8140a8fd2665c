namespace Belrelio.Drawing.Connections
{
    using System;
    using Belrelio.Dispatch;

    /// <summary>
    /// Attribute to mark shapes as AutoConnectable
    /// </summary>
    /// <remarks>
    /// The <see cref="AutoConnectableApplicator"/> will be assigned to such shape.
    /// </remarks>
    [AttributeUsage(AttributeTargets.Class)]
    public class AutoConnectableAttribute : TypeDispatchAttribute
    {
        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="dispatchType">Used as type key for applicator/implementation lookup service</param>
        public AutoConnectableAttribute(Type dispatchType) : base(dispatchType)
        {
        }

        /// <summary>
        /// The assigned applicator type
        /// </summary>
        public override Type InterfaceType
        {
            // Shapes carrying this attribute are resolved as IAutoConnectable, with the dispatch
            // type selecting the implementation.
            get { return typeof(IAutoConnectable); }
        }
    }
}
