/*
 * Overrides constant setup to assign feature flags and an empty product identifier on top of the
 * base environment's defaults.
 */
using Belrelio;
using Belrelio.Diagrams.UI;

namespace Grapholite
{
    public class DemoEnvironment : GrapholiteEnvironment
    {
        public DemoEnvironment(DesignerForm designerForm) : base(designerForm)
        {
        }

        protected override void InitConstants(ApplicationConstants constants)
        {
            // Runs first so the assignments below come after the base values.
            base.InitConstants(constants);

            constants["ShowBuyProDialog"] = true;
            constants["ShowWaitDialog"] = false;
            constants["CanSave"] = false;
            constants["CanExport"] = true;
            constants["ProductSku"] = "";
        }
    }
}
