/*
 * Toolbox category for appliance furniture, filled by the base helper AddFurnitureAppliances.
 */
namespace Belrelio.Diagrams.FloorPlans
{
    public class FloorPlanFurnitureAppliancesToolboxBuilder : FloorPlanToolboxBuilderBase
    {
        protected override string GetCategoryCaption()
        {
            return Localize("Appliances");
        }
        protected override string GetCategoryName()
        {
            return "Appliances";
        }

        public override int Priority
        {
            get
            {
                // Offset 50 sits between Office at 49 and Beds at 51.
                return base.Priority + 50;
            }
        }

        protected override void CreateElements()
        {
            AddFurnitureAppliances();
        }

    }

}
