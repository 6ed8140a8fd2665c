/*
 * Toolbox category for seating furniture, filled by the base helper AddFurnitureSeats.
 */
namespace Belrelio.Diagrams.FloorPlans
{
    public class FloorPlanFurnitureSeatsToolboxBuilder : FloorPlanToolboxBuilderBase
    {
        protected override string GetCategoryCaption()
        {
            return Localize("Seats");
        }
        protected override string GetCategoryName()
        {
            return "Seats";
        }

        public override int Priority
        {
            get
            {
                // Offset 54 sits between SanitaryEngineering at 53 and Stair at 55.
                return base.Priority + 54;
            }
        }

        protected override void CreateElements()
        {
            AddFurnitureSeats();
        }

    }

}
