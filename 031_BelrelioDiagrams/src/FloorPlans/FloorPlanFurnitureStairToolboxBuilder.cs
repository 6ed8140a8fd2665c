/*
 * Toolbox category for stair elements, filled by the base helper AddFurnitureStair.
 */
namespace Belrelio.Diagrams.FloorPlans
{
    public class FloorPlanFurnitureStairToolboxBuilder : FloorPlanToolboxBuilderBase
    {
        protected override string GetCategoryCaption()
        {
            return Localize("Stair");
        }
        protected override string GetCategoryName()
        {
            return "Stair";
        }

        public override int Priority
        {
            get
            {
                // Offset 55 sits between Seats at 54 and Tables at 56.
                return base.Priority + 55;
            }
        }

        protected override void CreateElements()
        {
            AddFurnitureStair();
        }

    }

}
