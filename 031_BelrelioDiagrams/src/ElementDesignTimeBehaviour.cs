/*
 * Sets design-time rules for every element: it clears a hyperlink that points at an element being
 * deleted, and it limits which parents an element may be placed into.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Design time behaviour for <see cref="Element"/>.
    /// </summary>
    [DesignTimeBehaviour(typeof(Element))]
    public class ElementDesignTimeBehaviour : DesignTimeBehaviour<Element>
    {
        /// <inheritdoc/>
        public override void OnElementDeleted(Element element, object deletedElement)
        {
            base.OnElementDeleted(element, deletedElement);
            if (element.HyperlinkElement == deletedElement)
            {
                element.HyperlinkElement = null;
            }
        }

        /// <inheritdoc/>
        public override bool CanBeChildOf(Element element, object parentElement)
        {
            // Allowed parents are composite elements that are neither a Page nor marked
            // Inseparable; anything else, including null, gives false.
            return parentElement is ICompositeDrawingElement e && !(e is Page) && !e.Inseparable;
        }
    }
}
