/*
 * Registers the stock context tools provider for Element, adding no members.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [ContextToolsProvider(typeof(Element))]
    public class DefaultContextRibbonProvider : ContextToolsProvider<Element>
    {
    }
}
