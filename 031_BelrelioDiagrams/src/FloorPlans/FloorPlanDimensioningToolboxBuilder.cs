/*
 * Toolbox category for dimension elements, filled through the base helper AddDimensions.
 */
namespace Belrelio.Diagrams.FloorPlans
{
    public class FloorPlanDimensioningToolboxBuilder : FloorPlanToolboxBuilderBase
    {
        protected override string GetCategoryCaption()
        {
            return Localize("Dimensioning");
        }
        protected override string GetCategoryName()
        {
            return "Dimensioning";
        }

        public override int Priority
        {
            get
            {
                // Offset 35 is below every other builder here, whose offsets run from 45 to 56.
                return base.Priority + 35;
            }
        }

        protected override void CreateElements()
        {
            AddDimensions();
        }

    }

}
