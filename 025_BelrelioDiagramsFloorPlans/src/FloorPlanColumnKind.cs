/*
 * Lists the two column shapes a plan can hold: rectangular, circular.
 */
namespace Belrelio.Diagrams.FloorPlans {
	public enum FloorPlanColumnKind {
		Rectangular, Circular
	}
}
