using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Initializes new instance of element.
    /// </summary>
    [Initializer(typeof(Element))]
    public class DefaultInitializer : Initializer<Element>
    {        
    }
}
