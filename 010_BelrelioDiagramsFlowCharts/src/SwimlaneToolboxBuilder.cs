using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts 
{
    /// <summary>
    /// An automated builder for a toolbox with the swimlane diagram elements.
    /// </summary>
    public class SwimlaneToolboxBuilder : ToolboxBuilderBase
    {
        /// <summary>
        /// Returns the visible group caption.
        /// </summary>
        protected override string GetGroupCaption()
        {
            // This group name differs from the SDL and TQM builders, so swimlanes appear in a Flow
            // charts group.
            return LocalizeGroup("FlowCharts", "Flow charts");
        }

        /// <summary>
        /// Returns the unique group name.
        /// </summary>
        protected override string GetGroupName()
        {
            return "FlowCharts";
        }

        /// <summary>
        /// Returns the visible category caption.
        /// </summary>
        protected override string GetCategoryCaption()
        {
            return Localize("Swimlanes");
        }

        /// <summary>
        /// Returns the unique category name.
        /// </summary>
        protected override string GetCategoryName()
        {
            return "Swimlanes";
        }

        /// <summary>
        /// Gets the category priority.
        /// </summary>
        public override int Priority
        {
            // The lowest priority among these builders, so swimlanes sort before the SDL (5005)
            // and TQM (5006) categories.
            get { return 5001; }
        }
        
        /// <summary>
        /// Returns the localization section name to read the localized strings.
        /// </summary>
        protected override string GetLocalizeSectionName()
        {
            // The localization section is Bpmn even though the category is Swimlanes.
            return "Belrelio.Diagrams.FlowCharts.Bpmn";
        }

        /// <summary>
        /// Creates the toolbox elements.
        /// </summary>
        protected override void CreateElements()
        {
            // These items set no StyleName, and this class does not override GetDefaultStyleName
            // as the SDL and TQM builders do.
            if (true)
            {
                var caption = Localize("SwimlaneHorizontal", "Swimlane horizontal");
                // The horizontal lane is 32 wide by 24 high with a 12-unit header, which leaves 12
                // units of height for the lane body.
                var element = new Swimlane {Size = new Vector2D(32, 24), Orientation = SwimlaneOrientation.Horizontal, HeaderSize = 12};
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("SwimlaneVertical", "Swimlane vertical");
                // The vertical lane mirrors the horizontal one: 24 wide by 32 high with the same
                // 12-unit header.
                var element = new Swimlane { Size = new Vector2D(24, 32), Orientation = SwimlaneOrientation.Vertical, HeaderSize = 12 };
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("HeaderHorizontal", "Header horizontal");
                // A header alone is 12 by 32, the header strip rotated to stand by itself.
                var element = new SwimlaneHeader { Size = new Vector2D(12, 32), Orientation = SwimlaneOrientation.Horizontal };
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("HeaderVertical", "Header vertical");
                var element = new SwimlaneHeader { Size = new Vector2D(32, 12), Orientation = SwimlaneOrientation.Vertical };
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("SeparatorHorizontal", "Separator horizontal");
                // A separator is defined by two end points instead of a size; this one runs across
                // the middle of a 32-unit box at y = 16.
                var element = new SwimlaneSeparator { StartPoint = new Vector2D(0, 16), EndPoint = new Vector2D(32, 16) };
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("SeparatorVertical", "Separator vertical");
                // The vertical separator runs down the middle at x = 16.
                var element = new SwimlaneSeparator { StartPoint = new Vector2D(16, 0), EndPoint = new Vector2D(16, 32) };
                AddItem(caption, element);
            }
        }
    }
}
