/*
 * Defines the "Swimlanes" category in the "FlowCharts" group with priority 5001. It adds six
 * templates in horizontal and vertical pairs: swimlanes, headers and separators.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Toolbox builder for swimlanes.
    /// </summary>
    public class SwimlaneToolboxBuilder : ToolboxBuilderBase
    {
        /// <inheritdoc/>
        protected override string GetGroupCaption()
        {
            return LocalizeGroup("FlowCharts", "Flow charts");
        }

        /// <inheritdoc/>
        protected override string GetGroupName()
        {
            return "FlowCharts";
        }

        /// <inheritdoc/>
        protected override string GetCategoryCaption()
        {
            return Localize("Swimlanes");
        }

        /// <inheritdoc/>
        protected override string GetCategoryName()
        {
            return "Swimlanes";
        }

        /// <inheritdoc/>
        public override int Priority
        {
            get
            {
                return 5001;
            }
        }

        /// <inheritdoc/>
        protected override string GetLocalizeSectionName()
        {
            // Captions are resolved from the Bpmn section, so keys such as "SwimlaneHorizontal"
            // and "HeaderVertical" belong to that section.
            return "Belrelio.Diagrams.FlowCharts.Bpmn";
        }

        /// <inheritdoc/>
        protected override void CreateElements()
        {
            // Header sizes mirror the lanes: the horizontal lane is 32×24 with HeaderSize 12, and
            // the horizontal header is 12 wide and 32 tall. The vertical pair swaps both
            // dimensions.
            AddItem(Localize("SwimlaneHorizontal", "Swimlane horizontal"), new Swimlane() { Size = new Vector2D(32, 24), Orientation = SwimlaneOrientation.Horizontal, HeaderSize = 12 });
            AddItem(Localize("SwimlaneVertical", "Swimlane vertical"), new Swimlane() { Size = new Vector2D(24, 32), Orientation = SwimlaneOrientation.Vertical, HeaderSize = 12 });
            AddItem(Localize("HeaderHorizontal", "Header horizontal"), new SwimlaneHeader() { Size = new Vector2D(12, 32), Orientation = SwimlaneOrientation.Horizontal });
            AddItem(Localize("HeaderVertical", "Header vertical"), new SwimlaneHeader() { Size = new Vector2D(32, 12), Orientation = SwimlaneOrientation.Vertical });
            // Separators are set by endpoints, not by Size. Each one spans the full 32 units along
            // its axis at the midline 16.
            AddItem(Localize("SeparatorHorizontal", "Separator horizontal"), new SwimlaneSeparator() { StartPoint = new Vector2D(0, 16), EndPoint = new Vector2D(32, 16) });
            AddItem(Localize("SeparatorVertical", "Separator vertical"), new SwimlaneSeparator() { StartPoint = new Vector2D(16, 0), EndPoint = new Vector2D(16, 32) });
        }
    }
}
