/*
 * Defines five toolbox builders on the shared mockup base. Each supplies a category key, a
 * localized caption with an English fallback, a priority offset and one inherited Add helper that
 * fills the category. The classes share one pattern and differ only in the strings they pass, the
 * offset they add and which helper CreateElements calls. In every class the key returned by
 * GetCategoryName is the same string as the first argument given to Localize.
 */
namespace Belrelio.Diagrams.FlowCharts
{
    public class ItemMockupToolboxBuilder : MockupToolboxBuilderBase
    {
        protected override string GetCategoryCaption()
        {
            return Localize("BasicControls", "Basic controls");
        }

        protected override string GetCategoryName()
        {
            return "BasicControls";
        }

        /// <summary>
        /// Adds 10 to whatever the base priority is. The sibling builders add 20, 30, 40 and 50, so
        /// their order relative to each other stays fixed even if the base value changes.
        /// </summary>
        public override int Priority
        {
            get { return base.Priority + 10; }
        }

        /// <summary>
        /// Hands all item creation to the inherited AddItems helper, and nothing is built here
        /// directly. The other builders do the same with AddAdvanced, AddLists, AddContainers and
        /// AddCommon.
        /// </summary>
        protected override void CreateElements()
        {
            AddItems();
        }
    }

    public class AdvancedMockupToolboxBuilder : MockupToolboxBuilderBase
    {
        protected override string GetCategoryCaption()
        {
            return Localize("AdvancedControls", "Advanced controls");
        }

        protected override string GetCategoryName()
        {
            return "AdvancedControls";
        }

        public override int Priority
        {
            get { return base.Priority + 20; }
        }

        protected override void CreateElements()
        {
            AddAdvanced();
        }
    }

    public class ListMockupToolboxBuilder : MockupToolboxBuilderBase
    {
        protected override string GetCategoryCaption()
        {
            return Localize("ListsControls", "Lists");
        }

        protected override string GetCategoryName()
        {
            return "ListsControls";
        }

        public override int Priority
        {
            get { return base.Priority + 30; }
        }

        protected override void CreateElements()
        {
            AddLists();
        }
    }

    public class ContainerMockupToolboxBuilder : MockupToolboxBuilderBase
    {
        protected override string GetCategoryCaption()
        {
            return Localize("ContainerControls", "Containers");
        }

        protected override string GetCategoryName()
        {
            return "ContainerControls";
        }

        public override int Priority
        {
            // Fourth of the five offsets. Changing any one of them can swap its category with a
            // neighbour, because adjacent offsets are only 10 apart.
            get { return base.Priority + 40; }
        }

        protected override void CreateElements()
        {
            AddContainers();
        }
    }

    public class CommonMockupToolboxBuilder : MockupToolboxBuilderBase
    {
        protected override string GetCategoryCaption()
        {
            return Localize("CommonControls", "Common");
        }

        protected override string GetCategoryName()
        {
            return "CommonControls";
        }

        public override int Priority
        {
            get { return base.Priority + 50; }
        }

        protected override void CreateElements()
        {
            AddCommon();
        }
    }
}
