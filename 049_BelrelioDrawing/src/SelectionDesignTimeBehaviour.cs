/*
 * Ties SelectionElement to a design-time behaviour that adds nothing to the generic
 * DesignTimeBehaviour base.
 */
namespace Belrelio.Drawing
{
    [DesignTimeBehaviour(typeof(SelectionElement))]
    public class SelectionDesignTimeBehaviour : DesignTimeBehaviour<SelectionElement>
    {
    }
}
