/*
 * Fills the toolbox with ready-made chevrons. A shared abstract base puts both builders in the
 * "Chevrons" group and localization section at priority 10500. Each concrete builder then names
 * its own category and raises the priority by a fixed step. Each builder creates one sample for
 * every pairing of the four left-side kinds with the four right-side kinds, which gives 16 items
 * per builder.
 */
using Belrelio.Diagrams.FlowCharts; using Belrelio;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
	public abstract class ChevronToolboxBuilderBase : ToolboxBuilderBase
	{
		protected override string GetGroupCaption()
		{
			return Localize("Chevrons");
		}
		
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
		
		public override int Priority
		{
			get { return 10500; }
		}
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
		
		public override int Priority
		{
			// Gives 10550, placing horizontal chevrons before the vertical builder at 10560.
			get { return base.Priority + 50; }
		}
		
		protected override void CreateElements()
		{
			// The left list ends with InCorner and the right list ends with OutCorner; the other
			// three kinds are shared.
			ChevronSideKind[] kinds = new ChevronSideKind[] {ChevronSideKind.Corner, ChevronSideKind.OutArrow, ChevronSideKind.InArrow, ChevronSideKind.InCorner};
			ChevronSideKind[] kinds2 = new ChevronSideKind[] {ChevronSideKind.Corner, ChevronSideKind.OutArrow, ChevronSideKind.InArrow, ChevronSideKind.OutCorner};
			
			for (int i = 0; i < kinds.Length; i++) {
				for (int j = 0; j < kinds2.Length; j++) {
					// The caption is localized "Chevron", then the two side-kind captions joined
					// by a slash, then the direction in parentheses.
					string name = Localize("Chevron") + " " + Localize(Chevron.GetKindCaption(kinds[i])) + "/" + Localize(Chevron.GetKindCaption(kinds2[j])) + " (" + Localize("Horizontal") + ")";
					Chevron val = new Chevron();
					val.LeftSideKind = kinds[i];
					val.RightSideKind = kinds2[j];

					// ChevronDirection is not set here, unlike the vertical builder. The shape is
					// wider than it is tall.
					val.Size = new Vector2D(32, 24);
					AddItem(name, val);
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
		
		public override int Priority
		{
			get { return base.Priority + 60; }
		}
		
		protected override void CreateElements()
		{
			ChevronSideKind[] kinds = new ChevronSideKind[] {ChevronSideKind.Corner, ChevronSideKind.OutArrow, ChevronSideKind.InArrow, ChevronSideKind.InCorner};
			ChevronSideKind[] kinds2 = new ChevronSideKind[] {ChevronSideKind.Corner, ChevronSideKind.OutArrow, ChevronSideKind.InArrow, ChevronSideKind.OutCorner};
			
			for (int i = 0; i < kinds.Length; i++) {
				for (int j = 0; j < kinds2.Length; j++) {
					string name = Localize("Chevron") + " " + Localize(Chevron.GetKindCaption(kinds[i])) + "/" + Localize(Chevron.GetKindCaption(kinds2[j])) + " (" + Localize("Vertical") + ")";
					Chevron val = new Chevron();
					val.LeftSideKind = kinds[i];
					val.RightSideKind = kinds2[j];
					val.ChevronDirection = Direction.Vertical;
					// Width and height are swapped from the horizontal builder, so the long axis
					// runs along the vertical direction.
					val.Size = new Vector2D(24, 32);
					AddItem(name, val);
				}
			}
		}
	}
}
