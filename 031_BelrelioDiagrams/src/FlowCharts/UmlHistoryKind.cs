/*
 * Lists the Deep and Shallow kinds for a UML history node.
 */
namespace Belrelio.Diagrams.FlowCharts;

public enum UmlHistoryKind {
	Deep, Shallow
}
