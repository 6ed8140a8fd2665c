/*
 * Fills a "Chevrons" toolbox group with every combination of chevron side shapes, once laid out
 * horizontally and once vertically. The abstract base fixes the group name, the localization
 * section and the base priority of 10500. The two subclasses replace the base's category with
 * "Horizontal" or "Vertical" and generate 16 items each from nested loops over the left and right
 * side kinds.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    public abstract class ChevronToolboxBuilderBase : ToolboxBuilderBase
    {
        protected override string GetGroupCaption()
        {
            return LocalizeGroup("Chevrons", "Chevrons");
        }

        /// <summary>
        /// Both subclasses override this category caption and name, so "Chevrons" is used as a
        /// category only by a subclass that keeps these defaults.
        /// </summary>
        protected override string GetCategoryCaption()
        {
            return Localize("Chevrons");
        }

        protected override string GetGroupName()
        {
            return "Chevrons";
        }

        protected override string GetCategoryName()
        {
            return "Chevrons";
        }

        protected override string GetLocalizeSectionName()
        {
            return "Belrelio.Diagrams.FlowCharts.Chevrons";
        }

        public override int Priority => 10500;
    }

    public class ChevronHorizontalSingleToolboxBuilder : ChevronToolboxBuilderBase
    {
        protected override string GetCategoryCaption()
        {
            return Localize("Horizontal");
        }
        protected override string GetCategoryName()
        {
            return "Horizontal";
        }

        /// <summary>
        /// Evaluates to 10550, with Vertical following at 10560.
        /// </summary>
        public override int Priority => base.Priority + 50;

        protected override void CreateElements()
        {
            // Three kinds appear in both lists. The fourth is ComplexLeftArrow on the left and
            // ComplexRightArrow on the right, so the loops give 4 × 4 = 16 items. For example, i=3
            // and j=3 pairs ComplexLeftArrow with ComplexRightArrow.
            ChevronSideKind[] leftKinds = new ChevronSideKind[] { ChevronSideKind.Round, ChevronSideKind.LeftArrow, ChevronSideKind.RightArrow, ChevronSideKind.ComplexLeftArrow };
            ChevronSideKind[] rightKinds = new ChevronSideKind[] { ChevronSideKind.Round, ChevronSideKind.LeftArrow, ChevronSideKind.RightArrow, ChevronSideKind.ComplexRightArrow };
            for (int i = 0; i < leftKinds.Length; i++)
            {
                for (int j = 0; j < rightKinds.Length; j++)
                {
                    // The caption takes the form "Chevron <left>/<right> (Horizontal)", with each
                    // piece localized separately. The shape is 32×24.
                    AddItem(Localize("Chevron") + " " + Localize(Chevron.GetKindCaption(leftKinds[i])) + "/" + Localize(Chevron.GetKindCaption(rightKinds[j])) + " (" + Localize("Horizontal") + ")", new Chevron { LeftSideKind = leftKinds[i], RightSideKind = rightKinds[j], Size = new Vector2D(32, 24) });
                }
            }
        }
    }

    public class ChevronVerticalSingleToolboxBuilder : ChevronToolboxBuilderBase
    {
        protected override string GetCategoryCaption()
        {
            return Localize("Vertical");
        }
        protected override string GetCategoryName()
        {
            return "Vertical";
        }

        public override int Priority => base.Priority + 60;

        protected override void CreateElements()
        {
            ChevronSideKind[] leftKinds = new ChevronSideKind[] { ChevronSideKind.Round, ChevronSideKind.LeftArrow, ChevronSideKind.RightArrow, ChevronSideKind.ComplexLeftArrow };
            ChevronSideKind[] rightKinds = new ChevronSideKind[] { ChevronSideKind.Round, ChevronSideKind.LeftArrow, ChevronSideKind.RightArrow, ChevronSideKind.ComplexRightArrow };
            for (int i = 0; i < leftKinds.Length; i++)
            {
                for (int j = 0; j < rightKinds.Length; j++)
                {
                    // Same combinations as the horizontal builder, but with ChevronDirection set
                    // to Vertical and the size swapped to 24×32.
                    AddItem(Localize("Chevron") + " " + Localize(Chevron.GetKindCaption(leftKinds[i])) + "/" + Localize(Chevron.GetKindCaption(rightKinds[j])) + " (" + Localize("Vertical") + ")", new Chevron { LeftSideKind = leftKinds[i], RightSideKind = rightKinds[j], ChevronDirection = Direction.Vertical, Size = new Vector2D(24, 32) });
                }
            }
        }

    }
}
