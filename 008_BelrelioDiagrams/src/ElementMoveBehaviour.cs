using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Translates element.
    /// </summary>
    [MoveBehaviour(typeof(Element))]
    public class ElementMoveBehaviour : DefaultMoveBehaviour<Element>
    {        
    }
}
