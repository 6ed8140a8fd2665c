/*
 * Lists the ButtonBar, MenuBar and LinkBar kinds for a mockup bar.
 */
namespace Belrelio.Diagrams.FlowCharts;

public enum MockupBarKind {
	ButtonBar, MenuBar, LinkBar
}
