/*
 * Toolbox category for table furniture, filled by the base helper AddFurnitureTables.
 */
namespace Belrelio.Diagrams.FloorPlans
{
    public class FloorPlanFurnitureTablesToolboxBuilder : FloorPlanToolboxBuilderBase
    {
        protected override string GetCategoryCaption()
        {
            return Localize("Tables");
        }
        protected override string GetCategoryName()
        {
            return "Tables";
        }

        public override int Priority
        {
            get
            {
                // Offset 56 is the highest of all the builders here.
                return base.Priority + 56;
            }
        }

        protected override void CreateElements()
        {
            AddFurnitureTables();
        }

    }

}
