/*
 * Fills the Nodes category of the mind map group with four MindMapNode templates that differ only
 * in style and label. Each node is 48 by 32 and gets its localized caption as its text, so a
 * placed node already shows its name. No default style is overridden here; each item sets its own
 * Level style.
 */
using Belrelio.Diagrams.FlowCharts;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
   public class MindMapToolboxBuilder : ToolboxBuilderBase
    {
        protected override string GetGroupCaption()
        {
            return LocalizeGroup("MindMaps","Mind Maps");
        }

        protected override string GetGroupName()
        {
            return "MindMap";
        }

        protected   override string GetCategoryCaption()
        {
            return Localize("Nodes","Nodes");
        }

        protected override string GetCategoryName()
        {
            return "Nodes";
        }

        /// <summary>
        /// 5005 is the highest priority value among these builders.
        /// </summary>
        public override int Priority
        { get { return 5005; } }

        protected override string GetLocalizeSectionName()
        {
            return "Belrelio.Diagrams.FlowCharts.MindMaps";
        }

        protected override void CreateElements()
        {
            var smallShapeSize = new Vector2D(48, 32);
            AddItem(Localize("Idea"), new MindMapNode
            {
                StyleName = "Level 1",
                Size = smallShapeSize,
                Text=Localize("Idea")

            });
            AddItem(Localize("Topic"), new MindMapNode
            {
                StyleName = "Level 2",
                Size = smallShapeSize,
                Text=Localize("Topic")

            });
            AddItem(Localize("Subtopic"), new MindMapNode
            {
                StyleName = "Level 3",
                Size = smallShapeSize,
                Text = Localize("Subtopic")
            });

            // Repeats the Subtopic caption and text; only the Level 4 style sets it apart from the
            // item above.
            AddItem(Localize("Subtopic"), new MindMapNode
            {
                StyleName = "Level 4",
                Size = smallShapeSize,
                Text = Localize("Subtopic")
            });
        }
    }
}
