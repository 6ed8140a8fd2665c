using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Defines default smart tags for <see cref="Element"/>.
    /// </summary>
    [SmartTagsProvider(typeof(Element))]
    public class DefaultSmartTagsProvider : SmartTagsProvider<Element>
    {
    }
}
