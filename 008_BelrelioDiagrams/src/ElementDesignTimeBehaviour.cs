/*
 * Design-time rules for elements. Deleting the element that another element hyperlinks to clears
 * that link. An element may be parented only by a composite that is neither a page nor
 * inseparable.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Handles design time process on <see cref="Element"/>.
    /// </summary>
    [DesignTimeBehaviour(typeof(Element))]
    public class ElementDesignTimeBehaviour : DesignTimeBehaviour<Element>
    {
        public override void OnElementDeleted(Element element, object deletedElement)
        {
            base.OnElementDeleted(element, deletedElement);
            if (element.HyperlinkElement == deletedElement)
            {
                element.HyperlinkElement = null;
            }
        }

        public override bool CanBeChildOf(Element element, object parentElement)
        {
            ICompositeDrawingElement parent = parentElement as ICompositeDrawingElement;
            // A null or non-composite parent fails the as-cast, so the result is false.
            return parent != null && !(parent is Page) && !parent.Inseparable;
        }
    }
}
