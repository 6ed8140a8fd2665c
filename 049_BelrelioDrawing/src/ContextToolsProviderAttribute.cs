/*
 * Marks a class as a context tools provider for a given dispatch type, reporting
 * IContextToolsProvider as the interface used for type dispatch.
 */
using Belrelio;
using Belrelio.Dispatch;
using System;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Atribut pro oznaceni tridy jako poskytovatele kontextoveho panelu
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ContextToolsProviderAttribute : TypeDispatchAttribute
    {
        public ContextToolsProviderAttribute(Type dispatchType)
            : base(dispatchType)
        {
        }

        public override Type InterfaceType
        {
            get { return typeof(IContextToolsProvider); }
        }
    }
}
