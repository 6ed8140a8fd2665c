/*
 * The same pattern for ITransformer: the attribute carries a dispatch type and reports
 * ITransformer as the interface it provides.
 */
using System;
using Belrelio.Dispatch;

namespace Belrelio.Drawing
{
    public class TransformerAttribute : TypeDispatchAttribute
    {
        public TransformerAttribute(Type dispatchType)
            : base(dispatchType)
        {
        }

        public override System.Type InterfaceType
        {
            get { return typeof(ITransformer); }
        }
    }
}
