/*
 * Defines the floor-plan common furniture category at priority 13041 (base 13000 plus 41), with a
 * spelled-out caption argument, filled by the base builder's common furniture list.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans {
	public class FloorPlanFurnitureCommonFurnitureToolboxBuilder : FloorPlanToolboxBuilderBase {
		protected override string GetCategoryCaption() {
			return Localize("CommonFurniture", "Common furniture") ;
		}
		protected override string GetCategoryName() {
			return "CommonFurniture";
		}
		public override int Priority {
			get {
				return base.Priority + 41;
			}
		}
		protected override void CreateElements() {
			AddFurnitureCommonFurniture();
		}
	}
}
