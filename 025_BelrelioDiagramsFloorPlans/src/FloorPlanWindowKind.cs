/*
 * Lists the three window styles, each drawn its own way by FloorPlanWindow.
 */
namespace Belrelio.Diagrams.FloorPlans {
	public enum FloorPlanWindowKind {
		Common, Casement, Glider
	}
}
