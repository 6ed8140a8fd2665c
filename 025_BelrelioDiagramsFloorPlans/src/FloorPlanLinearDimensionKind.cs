/*
 * Lists the inner and outer side choices for a linear dimension.
 */
namespace Belrelio.Diagrams.FloorPlans {
	public enum FloorPlanLinearDimensionKind {
		InnerSide, OutSide
	}
}
