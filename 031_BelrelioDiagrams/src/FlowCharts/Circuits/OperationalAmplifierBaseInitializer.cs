/*
 * Places a dropped operational amplifier element at the drop point, sets its SizeStep, and offsets
 * its label by (20,20).
 */
using Belrelio.Drawing;
using Belrelio.Diagrams.FlowCharts.Circuits;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
	/// <summary>
	/// Поставщик поведения elements diagrams
	/// </summary>
	[Initializer(typeof(OperationalAmplifierBase))]
	public class OperationalAmplifierBaseInitializer : Initializer<OperationalAmplifierBase>
	{
		public override void Drop(OperationalAmplifierBase element, Vector2D point)
		{
			// This sets SizeStep to one millimetre in the default unit, twice the step the
			// Integrated toolbox items are created with.
			element.SizeStep = MeasureUnit.ConvertTo(MeasureUnit.Millimeter, MeasureUnit.DefaultUnit);
			element.Position = point;
			element.TextDisplacement = new Vector2D(20.0, 20.0);
		}
	}
}
