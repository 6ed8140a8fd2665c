/*
 * Toolbox category for cabinet furniture, filled by the base helper AddFurnitureCabinets.
 */
namespace Belrelio.Diagrams.FloorPlans
{
    public class FloorPlanFurnitureCabinetsToolboxBuilder : FloorPlanToolboxBuilderBase
    {
        protected override string GetCategoryCaption()
        {
            return Localize("Cabinets");
        }
        protected override string GetCategoryName()
        {
            return "Cabinets";
        }

        public override int Priority
        {
            get
            {
                // Offset 52 sits between Beds at 51 and SanitaryEngineering at 53.
                return base.Priority + 52;
            }
        }

        protected override void CreateElements()
        {
            AddFurnitureCabinets();
        }

    }

}
