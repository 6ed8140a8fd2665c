/*
 * Defines the dimensioning toolbox category: a localized caption, a fixed name, a priority 60
 * above the base value, and the dimension elements.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans
{
	public class FloorPlanDimensioningToolboxBuilder : FloorPlanToolboxBuilderBase
	{
		protected override string GetCategoryCaption()
		{
			return Localize("Dimensioning");
		}

		protected override string GetCategoryName()
		{
			return "Dimensioning";
		}

		public override int Priority
		{
			get
			{
				return base.Priority + 60;
			}
		}

		protected override void CreateElements()
		{
			AddDimensions();
		}
	}
}
