/*
 * Defines the rooms, walls and structure category at priority 13010, the smallest offset shown;
 * its CreateElements adds rooms, then walls, then the beam and columns.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans {
	public class FloorPlanStructureToolboxBuilder : FloorPlanToolboxBuilderBase {
		protected override string GetCategoryCaption() {
			return Localize("RoomsWallsStructure", "Rooms, walls and structure" );
		}
		protected override string GetCategoryName() {
			return "RoomsWallsStructure";
		}
		public override int Priority {
			get {
				return base.Priority + 10;
			}
		}
		protected override void CreateElements() {
			AddRooms();
			AddWalls();
			AddStructure();
		}
	}
}
