/*
 * Toolbox category for hall furniture, filled by the base helper AddFurnitureHall.
 */
namespace Belrelio.Diagrams.FloorPlans
{
    public class FloorPlanFurnitureHallToolboxBuilder : FloorPlanToolboxBuilderBase
    {
        protected override string GetCategoryCaption()
        {
            return Localize("Hall");
        }
        protected override string GetCategoryName()
        {
            return "Hall";
        }

        public override int Priority
        {
            get
            {
                // Offset 46 sits between DinningRoom at 45 and Kitchen at 47.
                return base.Priority + 46;
            }
        }

        protected override void CreateElements()
        {
            AddFurnitureHall();
        }

    }

}
