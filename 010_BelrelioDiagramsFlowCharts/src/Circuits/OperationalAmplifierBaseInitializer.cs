/*
 * Sets up an operational amplifier when it is dropped onto the drawing.
 */
namespace Belrelio.Diagrams.FlowCharts.Circuits
{
    using Belrelio.Drawing;

    [Initializer(typeof(OperationalAmplifierBase))]
    public class OperationalAmplifierBaseInitializer : Initializer<OperationalAmplifierBase>
    {
        public override void Drop(OperationalAmplifierBase element, Vector2D point)
        {
            // One step is one millimetre expressed in the default unit.
            element.SizeStep = MeasureUnit.ConvertTo(MeasureUnit.Millimeter, MeasureUnit.DefaultUnit, 1.0);
            element.Position = point;
            // The label starts offset from the position by 20 in X and 20 in Y.
            element.TextDisplacement = new Vector2D(20.0, 20.0);
        }
    }
}
