/*
 * Supplies a designer form whose environment is always created as a DemoEnvironment.
 */
using Belrelio.Diagrams.UI;

namespace Grapholite
{
    public class DemoDesignerForm : DesignerForm
    {
        protected override GrapholiteEnvironment CreateGrapholiteEnvironment(DesignerForm form)
        {
            return new DemoEnvironment(this);
        }
    }
}
