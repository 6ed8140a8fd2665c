/*
 * Lists the InnerSide and OutSide kinds for a floor-plan angle dimension.
 */
namespace Belrelio.Diagrams.FloorPlans;

public enum FloorPlanAngleDimensionKind {
	InnerSide, OutSide
}
