/*
 * Lists the Horizontal and Vertical orientations for a swimlane.
 */
namespace Belrelio.Diagrams.FlowCharts;

public enum SwimlaneOrientation {
	Horizontal, Vertical
}
