/*
 * Fills the "Chevrons" toolbox group with two categories of chevron shapes, one horizontal and one
 * vertical. The abstract base sets the group name, localization section and a base Priority of
 * 10500. Each subclass overrides the category name and caption and adds its own offset. Both
 * CreateElements methods pair every left side kind with every right side kind, adding 16 chevrons
 * per category.
 */
using Belrelio;
using Belrelio.Core;
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Drawing.Connections.Design;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Both subclasses replace the category name and caption "Chevrons" set in this base.
    /// </summary>
    public abstract class ChevronToolboxBuilderBase : ToolboxBuilderBase
    {
        protected override string GetGroupCaption()
        {
            return this.LocalizeGroup("Chevrons", "Chevrons");
        }
        protected override string GetCategoryCaption() => this.Localize("Chevrons");
        protected override string GetGroupName() => "Chevrons";
        protected override string GetCategoryName() => "Chevrons";
        protected override string GetLocalizeSectionName() => "Belrelio.Diagrams.FlowCharts.Chevrons";
        public override int Priority => 10500;
    }
    public class ChevronHorizontalSingleToolboxBuilder : ChevronToolboxBuilderBase
    {
        protected override string GetCategoryCaption() => this.Localize("Horizontal");
        protected override string GetCategoryName() => "Horizontal";
        public override int Priority => base.Priority + 50;
        protected override void CreateElements()
        {
            // The two arrays share their first three kinds and differ only in the last: the left
            // list ends with Angle90DoubleFlat and the right with Angle90Flat. The loops run
            // left-major, so items come in the order (Angle45, Angle45), (Angle45,
            // Angle45DoubleFlat), and so on. Captions read "Chevron <left>/<right> (Horizontal)",
            // with each part localized.
            ChevronSideKind[] leftKinds = new ChevronSideKind[4] { ChevronSideKind.Angle45, ChevronSideKind.Angle45DoubleFlat, ChevronSideKind.Angle90, ChevronSideKind.Angle90DoubleFlat };
            ChevronSideKind[] rightKinds = new ChevronSideKind[4] { ChevronSideKind.Angle45, ChevronSideKind.Angle45DoubleFlat, ChevronSideKind.Angle90, ChevronSideKind.Angle90Flat };
            for (int i = 0; i < leftKinds.Length; i++)
                for (int j = 0; j < rightKinds.Length; j++)
                    this.AddItem(this.Localize("Chevron") + " " + this.Localize(Chevron.GetKindCaption(leftKinds[i])) + "/" + this.Localize(Chevron.GetKindCaption(rightKinds[j])) + " (" + this.Localize("Horizontal") + ")", new Chevron() { LeftSideKind = leftKinds[i], RightSideKind = rightKinds[j], Size = new Vector2D(32, 24) });
        }
    }
    public class ChevronVerticalSingleToolboxBuilder : ChevronToolboxBuilderBase
    {
        protected override string GetCategoryCaption() => this.Localize("Vertical");
        protected override string GetCategoryName() => "Vertical";
        public override int Priority => base.Priority + 60;
        protected override void CreateElements()
        {
            // Builds the same 4x4 combinations as the horizontal builder, but each shape is 24x32
            // instead of 32x24 and ChevronDirection is set to Vertical. The kind arrays are
            // separate copies, so editing one builder's lists does not change the other's.
            ChevronSideKind[] leftKinds = new ChevronSideKind[4] { ChevronSideKind.Angle45, ChevronSideKind.Angle45DoubleFlat, ChevronSideKind.Angle90, ChevronSideKind.Angle90DoubleFlat };
            ChevronSideKind[] rightKinds = new ChevronSideKind[4] { ChevronSideKind.Angle45, ChevronSideKind.Angle45DoubleFlat, ChevronSideKind.Angle90, ChevronSideKind.Angle90Flat };
            for (int i = 0; i < leftKinds.Length; i++)
                for (int j = 0; j < rightKinds.Length; j++)
                    this.AddItem(this.Localize("Chevron") + " " + this.Localize(Chevron.GetKindCaption(leftKinds[i])) + "/" + this.Localize(Chevron.GetKindCaption(rightKinds[j])) + " (" + this.Localize("Vertical") + ")", new Chevron() { LeftSideKind = leftKinds[i], RightSideKind = rightKinds[j], Size = new Vector2D(24, 32), ChevronDirection = Direction.Vertical });
        }
    }
}
