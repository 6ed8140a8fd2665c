using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	/// Represents a transportation TQM object.
	/// </summary>
	[StoredClass("Tqm.Transportation")]
	public class TqmTransportation : Arrow
	{
	}
}
