/*
 * Toolbox category for office furniture, filled by the base helper AddFurnitureOffice.
 */
namespace Belrelio.Diagrams.FloorPlans
{
    public class FloorPlanFurnitureOfficeToolboxBuilder : FloorPlanToolboxBuilderBase
    {
        protected override string GetCategoryCaption()
        {
            return Localize("Office");
        }
        protected override string GetCategoryName()
        {
            return "Office";
        }

        public override int Priority
        {
            get
            {
                // Offset 49 sits between Livingroom at 48 and Appliances at 50.
                return base.Priority + 49;
            }
        }

        protected override void CreateElements()
        {
            AddFurnitureOffice();
        }

    }

}
