/*
 * Fills the horizontal chevron toolbox category with one preset chevron for each pairing of left
 * and right side kinds, sixteen in all, each sized 32 by 24 and named from its two side captions.
 */
using Belrelio.Drawing;
using Belrelio.Diagrams.FlowCharts;

namespace Belrelio.Diagrams.FlowCharts.ToolBoxBuilders
{
	public class ChevronHorizontalSingleToolboxBuilder : ChevronToolboxBuilderBase
	{
		protected override string GetCategoryName ()
		{
			return "Horizontal";
		}

		public override int Priority
		{
			// The base priority is 10500, so this builder reports 10550, ten below the vertical
			// builder's 10560.
			get { return base.Priority + 50; }
		}

		protected override void CreateElements ()
		{
			// All the variants of chevron rendering
			ChevronSideKind[] leftKindArray = new ChevronSideKind[]
			                               	{ ChevronSideKind.Rounded,ChevronSideKind.SharpDirect, ChevronSideKind.SharpArrow, ChevronSideKind.SharpArrowFlipped };

			// The right list replaces the left list's flipped arrow with a squared end; the other
			// three kinds are shared.
			ChevronSideKind[] rightKindArray = new ChevronSideKind[]
			                               	{ ChevronSideKind.Rounded,ChevronSideKind.SharpDirect, ChevronSideKind.SharpArrow, ChevronSideKind.SharpSquared };

			// Generate all those variants
			for (int i = 0; i < leftKindArray.Length; i++)
			{
				for (int j = 0; j < rightKindArray.Length; j++)
				{
					string name = "Chevron " + Chevron.GetKindCaption (leftKindArray[i]) + "/" + Chevron.GetKindCaption (rightKindArray[j]) + " horizontal";

					Chevron elementToAdd = new Chevron ();
					elementToAdd.LeftSideKind = leftKindArray[i];
					elementToAdd.RightSideKind = rightKindArray[j];
					elementToAdd.Size = new Vector2D (32, 24);

					// Add the item to the toolbox
					AddItem (name, elementToAdd);
				}
			}
		}
	}
}
