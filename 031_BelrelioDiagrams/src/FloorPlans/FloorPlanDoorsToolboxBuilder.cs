/*
 * Defines the floor-plan Doors toolbox category at priority 13020 (base 13000 plus 20), filled by
 * the base builder's door list.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans {
	public class FloorPlanDoorsToolboxBuilder : FloorPlanToolboxBuilderBase {

		protected override string GetCategoryCaption() {
			return Localize( "Doors" );
		}
		protected override string GetCategoryName() {
			return "Doors";
		}
		public override int Priority {
			get {
				return base.Priority + 20;
			}
		}
		protected override void CreateElements() {
			AddDoors();
		}
	}
}
