/*
 * Defines the floor-plan Corridor toolbox category at priority 13044 (base 13000 plus 44), filled
 * by the base builder's corridor SVG list.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans {
	public class FloorPlanFurnitureCorridorToolboxBuilder : FloorPlanToolboxBuilderBase {
		protected override string GetCategoryCaption() {
			return Localize("Corridor");
		}
		protected override string GetCategoryName() {
			return "Corridor";
		}
		public override int Priority {
			get {
				return base.Priority + 44;
			}
		}
		protected override void CreateElements() {
			AddFurnitureCorridor();
		}
	}
}
