/*
 * Toolbox category for sanitary engineering furniture, filled by AddFurnitureSanitaryEngineering,
 * with offset 53 between Cabinets and Seats.
 */
namespace Belrelio.Diagrams.FloorPlans
{
    public class FloorPlanFurnitureSanitaryEngineeringToolboxBuilder : FloorPlanToolboxBuilderBase
    {
        protected override string GetCategoryCaption()
        {
            // The two-argument Localize call also supplies the spaced caption text alongside the
            // key.
            return Localize("SanitaryEngineering", "Sanitary engineering");
        }
        protected override string GetCategoryName()
        {
            return "SanitaryEngineering";
        }

        public override int Priority
        {
            get
            {
                return base.Priority + 53;
            }
        }

        protected override void CreateElements()
        {
            AddFurnitureSanitaryEngineering();
        }

    }

}
