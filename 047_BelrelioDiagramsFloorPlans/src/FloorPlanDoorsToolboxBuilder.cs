/*
 * Defines the doors toolbox category with a priority of base plus 20, which places it between
 * structure (10) and windows (30).
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans
{
	public class FloorPlanDoorsToolboxBuilder : FloorPlanToolboxBuilderBase
	{
		protected override string GetCategoryCaption()
		{
			return Localize("Doors");
		}

		protected override string GetCategoryName()
		{
			return "Doors";
		}

		public override int Priority
		{
			get
			{
				return base.Priority + 20;
			}
		}

		protected override void CreateElements()
		{
			AddDoors();
		}
	}
}
