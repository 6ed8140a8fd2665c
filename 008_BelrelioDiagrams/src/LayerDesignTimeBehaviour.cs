/*
 * Allows a layer to have only a page as its parent; any other parent is refused.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [DesignTimeBehaviour(typeof(Layer))]
    public class LayerDesignTimeBehaviour : DesignTimeBehaviour<Layer>
    {
        public override bool CanBeChildOf(Layer element, object parentElement)
        {
            return parentElement is Page;
        }
    }
}
