/*
 * Defines the floor-plan Bathroom toolbox category at priority 13042 (base 13000 plus 42), filled
 * by the base builder's bathroom SVG list.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans {
	public class FloorPlanFurnitureBathroomToolboxBuilder : FloorPlanToolboxBuilderBase {
		protected override string GetCategoryCaption() {
			return Localize("Bathroom");
		}
		protected override string GetCategoryName() {
			return "Bathroom";
		}
		public override int Priority {
			get {
				return base.Priority + 42;
			}
		}
		protected override void CreateElements() {
			AddFurnitureBathroom();
		}
	}
}
