using Belrelio.Serialization;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a transportation flow chart element in a TQM diagram.
    /// </summary>
    [StoredClass("Tqm.Transportation")]
    public class TqmTransportation : Arrow
    {
    }
}
