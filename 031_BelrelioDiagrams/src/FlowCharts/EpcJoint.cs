/*
 * Joint circle that shows the keyword X, drawn by EpcCircleBase.
 */
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("Epc.Joint")]
	public class EpcJoint : EpcCircleBase
	{
		protected override string Keyword => "X";
	}
}
