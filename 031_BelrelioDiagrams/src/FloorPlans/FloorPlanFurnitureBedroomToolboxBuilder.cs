/*
 * Defines the floor-plan Bedroom toolbox category at priority 13043 (base 13000 plus 43), filled
 * by the base builder's bedroom SVG list.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans {
	public class FloorPlanFurnitureBedroomToolboxBuilder : FloorPlanToolboxBuilderBase {
		protected override string GetCategoryCaption() {
			return Localize("Bedroom");
		}
		protected override string GetCategoryName() {
			return "Bedroom";
		}
		public override int Priority {
			get {
				return base.Priority + 43;
			}
		}
		protected override void CreateElements() {
			AddFurnitureBedroom();
		}
	}
}
