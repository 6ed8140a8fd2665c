/*
 * Toolbox category for living room furniture, filled by the base helper AddFurnitureLivingroom.
 */
namespace Belrelio.Diagrams.FloorPlans
{
    public class FloorPlanFurnitureLivingroomToolboxBuilder : FloorPlanToolboxBuilderBase
    {
        protected override string GetCategoryCaption()
        {
            return Localize("Livingroom");
        }
        protected override string GetCategoryName()
        {
            return "Livingroom";
        }

        public override int Priority
        {
            get
            {
                // Offset 48 sits between Kitchen at 47 and Office at 49.
                return base.Priority + 48;
            }
        }

        protected override void CreateElements()
        {
            AddFurnitureLivingroom();
        }

    }

}
