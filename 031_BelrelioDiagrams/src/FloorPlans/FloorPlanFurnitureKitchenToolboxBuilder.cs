/*
 * Toolbox category for kitchen furniture, filled by the base helper AddFurnitureKitchen.
 */
namespace Belrelio.Diagrams.FloorPlans
{
    public class FloorPlanFurnitureKitchenToolboxBuilder : FloorPlanToolboxBuilderBase
    {
        protected override string GetCategoryCaption()
        {
            return Localize("Kitchen");
        }
        protected override string GetCategoryName()
        {
            return "Kitchen";
        }

        public override int Priority
        {
            get
            {
                // Offset 47 sits between Hall at 46 and Livingroom at 48.
                return base.Priority + 47;
            }
        }

        protected override void CreateElements()
        {
            AddFurnitureKitchen();
        }

    }

}
