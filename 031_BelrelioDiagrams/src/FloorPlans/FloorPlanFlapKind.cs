/*
 * Lists the Single and Double kinds for a floor-plan flap.
 */
namespace Belrelio.Diagrams.FloorPlans;

public enum FloorPlanFlapKind {
	Single, Double
}
