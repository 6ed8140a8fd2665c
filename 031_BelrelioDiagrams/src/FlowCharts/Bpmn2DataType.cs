/*
 * Lists six BPMN 2 data kinds, from plain Object to OutputCollection.
 */
namespace Belrelio.Diagrams.FlowCharts;

public enum Bpmn2DataType {
	Object, Input, Output, Collection, InputCollection, OutputCollection
}
