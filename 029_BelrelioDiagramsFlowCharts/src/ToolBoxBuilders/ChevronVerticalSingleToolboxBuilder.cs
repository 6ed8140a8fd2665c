/*
 * Fills the vertical chevron toolbox category with sixteen preset chevrons, one for each pairing
 * of the four left and four right side kinds, all set to vertical direction.
 */
using Belrelio.Drawing;
using Belrelio.Diagrams.FlowCharts;

namespace Belrelio.Diagrams.FlowCharts.ToolBoxBuilders
{
	public class ChevronVerticalSingleToolboxBuilder : ChevronToolboxBuilderBase
	{
		protected override string GetCategoryName ()
		{
			return "Vertical";
		}

		public override int Priority
		{
			// Reports 10560 from the base 10500, ten above the horizontal builder.
			get { return base.Priority + 60; }
		}

		protected override void CreateElements ()
		{
			// All the variants of chevron rendering
			ChevronSideKind[] leftKindArray = new ChevronSideKind[]
			                               	{ ChevronSideKind.Rounded,ChevronSideKind.SharpDirect, ChevronSideKind.SharpArrow, ChevronSideKind.SharpArrowFlipped };

			ChevronSideKind[] rightKindArray = new ChevronSideKind[]
			                               	{ ChevronSideKind.Rounded,ChevronSideKind.SharpDirect, ChevronSideKind.SharpArrow, ChevronSideKind.SharpSquared };

			// Generate all those variants
			for (int i = 0; i < leftKindArray.Length; i++)
			{
				for (int j = 0; j < rightKindArray.Length; j++)
				{
					// Names end in vertical so they differ from the horizontal presets built from
					// the same side kinds.
					string name = "Chevron " + Chevron.GetKindCaption (leftKindArray[i]) + "/" + Chevron.GetKindCaption (rightKindArray[j]) + " vertical";

					Chevron elementToAdd = new Chevron ();
					elementToAdd.LeftSideKind = leftKindArray[i];
					elementToAdd.RightSideKind = rightKindArray[j];
					// Vertical direction with a 24 by 32 size mirrors the horizontal presets,
					// which use 32 by 24.
					elementToAdd.ChevronDirection = Direction.Vertical;
					elementToAdd.Size = new Vector2D (24, 32);

					// Add the item to the toolbox
					AddItem (name, elementToAdd);
				}
			}
		}
	}
}
