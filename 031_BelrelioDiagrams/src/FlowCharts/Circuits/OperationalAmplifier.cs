/*
 * The serialized operational amplifier type, drawn exactly as its base draws it.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits;

[StoredClass("Circuits.OperationalAmplifier")]
public class OperationalAmplifier : OperationalAmplifierBase
{
}
