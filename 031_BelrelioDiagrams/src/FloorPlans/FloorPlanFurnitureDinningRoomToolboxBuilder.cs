/*
 * Toolbox category for dining furniture, filled by AddFurnitureDinningRoom. At 45, its offset is
 * the lowest furniture offset here.
 */
namespace Belrelio.Diagrams.FloorPlans
{
    public class FloorPlanFurnitureDinningRoomToolboxBuilder : FloorPlanToolboxBuilderBase
    {
        protected override string GetCategoryCaption()
        {
            // The two-argument Localize call also supplies the spaced caption text alongside the
            // key.
            return Localize("DinningRoom", "Dinning room");
        }
        protected override string GetCategoryName()
        {
            return "DinningRoom";
        }

        public override int Priority
        {
            get
            {
                return base.Priority + 45;
            }
        }

        protected override void CreateElements()
        {
            AddFurnitureDinningRoom();
        }

    }

}
