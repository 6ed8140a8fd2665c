/*
 * Toolbox category for bed furniture, filled by the base helper AddFurnitureBeds.
 */
namespace Belrelio.Diagrams.FloorPlans
{
    public class FloorPlanFurnitureBedsToolboxBuilder : FloorPlanToolboxBuilderBase
    {
        protected override string GetCategoryCaption()
        {
            return Localize("Beds");
        }
        protected override string GetCategoryName()
        {
            return "Beds";
        }

        public override int Priority
        {
            get
            {
                // Offset 51 sits between Appliances at 50 and Cabinets at 52.
                return base.Priority + 51;
            }
        }

        protected override void CreateElements()
        {
            AddFurnitureBeds();
        }

    }

}
