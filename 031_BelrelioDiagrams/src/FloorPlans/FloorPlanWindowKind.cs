/*
 * Lists the Common, Casement and Glider kinds for a floor-plan window.
 */
namespace Belrelio.Diagrams.FloorPlans;

public enum FloorPlanWindowKind {
	Common, Casement, Glider
}
