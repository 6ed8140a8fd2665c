/*
 * Lists the four sides where a mockup tab control can place its tabs.
 */
namespace Belrelio.Diagrams.FlowCharts;

public enum MockupTabControlKind {
	Left, Top, Right, Bottom
}
