/*
 * Lists BPMN 2 task types; Empty is zero and therefore the default.
 */
namespace Belrelio.Diagrams.FlowCharts;

public enum Bpmn2TaskType {
	Empty, Send, Receive, User, Manual, Business, Service, Script
}
