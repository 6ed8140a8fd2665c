using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Provides default context tools for all elements those are not registered
    /// by another context tools provider.
    /// </summary>
    [ContextToolsProvider(typeof(Element))]
    public class DefaultContextRibbonProvider : ContextToolsProvider<Element>
    {
    }
}
