/*
 * Lets a layer sit only directly under a Page and refuses every other parent.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams;

[DesignTimeBehaviour(typeof(Layer))]
public class LayerDesignTimeBehaviour : DesignTimeBehaviour<Layer>
{
    public override bool CanBeChildOf(Layer element, object parentElement) => parentElement is Page;     
}
