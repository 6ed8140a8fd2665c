/*
 * Lists five ways to show a radius or diameter dimension.
 */
namespace Belrelio.Diagrams.FloorPlans {
	public enum FloorPlanRadiusDimensionKind {
		ArcRadius, RadiusOutside, Radius, Diameter, DiameterOutside
	}
}
