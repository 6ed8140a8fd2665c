/*
 * Lists five radius and diameter styles for a floor-plan radius dimension.
 */
namespace Belrelio.Diagrams.FloorPlans;

public enum FloorPlanRadiusDimensionKind {
	ArcRadius, RadiusOutside, Radius, Diameter, DiameterOutside
}
