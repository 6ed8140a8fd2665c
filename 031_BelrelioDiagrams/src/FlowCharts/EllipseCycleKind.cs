/*
 * Lists three ellipse cycle directions; Common shares Forward's value, so the two compare equal.
 */
namespace Belrelio.Diagrams.FlowCharts;

public enum EllipseCycleKind {
	Forward, Backward, DoubleSide,
	Common = Forward
}
