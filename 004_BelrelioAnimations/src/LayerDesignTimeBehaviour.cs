/*
 * Allows a layer to be placed only under a Scene; any other parent, including null, is rejected.
 */
using Belrelio.Drawing;

namespace Belrelio.Animations
{
    [DesignTimeBehaviour(typeof(Layer))]
    public class LayerDesignTimeBehaviour : DesignTimeBehaviour<Layer>
    {
        public override bool CanBeChildOf(Layer element, object parentElement)
        {
            return (parentElement is Scene);
        }
    }
}
