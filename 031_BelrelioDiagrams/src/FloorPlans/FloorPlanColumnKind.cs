/*
 * Lists the Rectangular and Circular kinds a floor-plan column can take.
 */
namespace Belrelio.Diagrams.FloorPlans;

public enum FloorPlanColumnKind {
	Rectangular, Circular
}
