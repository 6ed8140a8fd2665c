using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Creates default <see cref="Adorner"/>s.
    /// </summary>
    [AdornersProvider(typeof(Element))]
    public class DefaultAdornersProvider : AdornersProvider<Element>
    {        
    }
}
