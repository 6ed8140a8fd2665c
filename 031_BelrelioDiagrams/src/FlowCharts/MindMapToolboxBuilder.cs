using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// The builder for toolbox of mind map symbols gallery.
    /// </summary>
    public class MindMapToolboxBuilder : ToolboxBuilderBase
    {
        /// <summary>
        /// Gets the programmed caption of the gallery group.
        /// </summary>
        /// <returns>As string.</returns>
        protected override string GetGroupCaption()
        {
            // The group name "MindMap" differs from the caption key "MindMaps".
            return LocalizeGroup("MindMaps", "Mind Maps");
        }

        /// <summary>
        /// Gets the programmed group name of the gallery group to place.
        /// </summary>
        /// <returns>As string.</returns>
        protected override string GetGroupName()
        {
            return "MindMap";
        }

        /// <summary>
        /// Gets the programmed caption of the gallery page in the group.
        /// </summary>
        /// <returns>As string.</returns>
        protected override string GetCategoryCaption()
        {
            return Localize("Nodes", "Nodes");
        }

        /// <summary>
        /// Gets the programmed name of the category of the gallery page in the group.
        /// </summary>
        /// <returns>As string.</returns>
        protected override string GetCategoryName()
        {
            return "Nodes";
        }

        /// <inheritdoc/>
        public override int Priority => 5005;

        /// <summary>
        /// Gets the programmed name of the section for localizing the library elements of this gallery.
        /// </summary>
        /// <returns>As string.</returns>
        protected override string GetLocalizeSectionName()
        {
            // No GetDefaultStyleName override is defined here, so every node sets its own
            // StyleName.
            return "Belrelio.Diagrams.FlowCharts.MindMaps";
        }

        /// <summary>
        /// Creates the elements.
        /// </summary>
        protected override void CreateElements()
        {
            // All levels share one size and differ only by style.
            var size = new Vector2D(48.0, 32.0);
            // Each node's text is the same localized word as its palette caption.
            AddItem(Localize("Idea"), new MindMapNode { StyleName = "Level 1", Size = size, Text = Localize("Idea") });
            AddItem(Localize("Topic"), new MindMapNode { StyleName = "Level 2", Size = size, Text = Localize("Topic") });
            AddItem(Localize("Subtopic"), new MindMapNode { StyleName = "Level 3", Size = size, Text = Localize("Subtopic") });
            // Levels 3 and 4 both show "Subtopic" and are told apart only by style.
            AddItem(Localize("Subtopic"), new MindMapNode { StyleName = "Level 4", Size = size, Text = Localize("Subtopic") });
        }
    }
}
