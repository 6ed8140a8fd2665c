/*
 * The serialized plain resistor, drawn as ResistorBase draws it.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits;

[StoredClass("Circuits.Resistor")]
public class Resistor : ResistorBase
{
}
