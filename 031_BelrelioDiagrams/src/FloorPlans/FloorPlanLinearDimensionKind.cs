/*
 * Lists the InnerSide and OutSide kinds for a floor-plan linear dimension.
 */
namespace Belrelio.Diagrams.FloorPlans;

public enum FloorPlanLinearDimensionKind {
	InnerSide, OutSide
}
