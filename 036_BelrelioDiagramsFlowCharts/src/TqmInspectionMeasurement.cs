/*
 * TQM block whose whole drawing is the inherited full-square shape, called with 0. It adds no
 * ports or properties.
 */
using Belrelio.Diagrams;
using Belrelio.Serialization;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("Tqm.InspectionMeasurement")]
	public class TqmInspectionMeasurement : SquareTextBlockBase
	{
		public TqmInspectionMeasurement()
		{ }

		protected override void DrawContent(IDrawingContext context)
		{
			this.DrawFullSquare(context, 0);
		}
	}
}
