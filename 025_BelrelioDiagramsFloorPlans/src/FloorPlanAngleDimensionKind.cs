/*
 * Lists the inner and outer sides an angle dimension can take.
 */
namespace Belrelio.Diagrams.FloorPlans {
	public enum FloorPlanAngleDimensionKind {
		InnerSide, OutSide
	}
}
