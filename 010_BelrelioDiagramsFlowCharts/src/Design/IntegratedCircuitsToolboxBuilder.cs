/*
 * Registers the integrated circuits toolbox category, caption localized from "Integrated". It
 * holds an OperationalAmplifier item and an OperationalAmplifierWithSupply item, both shown under
 * the same "Operational Amplifier" label.
 */
using Belrelio.Diagrams.FlowCharts.Circuits;
using Belrelio.Drawing;
namespace Belrelio.Diagrams.FlowCharts.Design
{
    public sealed class IntegratedCircuitsToolboxBuilder : CircuitsToolboxBuilder
    {
        protected override string GetCategoryCaption()
        {
            return Localize("Integrated");
        }
        protected override string GetCategoryName()
        {
            return "Integrated";
        }
        protected override void CreateElements()
        {
            // SizeStep is one millimetre converted to the default measure unit and then halved, so
            // each item resizes in 0.5 mm steps whatever the default unit is.
            AddItem("Operational Amplifier", new OperationalAmplifier() { Position = new Vector2D(20, 20), SizeStep = MeasureUnit.ConvertTo(MeasureUnit.Millimeter, MeasureUnit.DefaultUnit, 1d) / 2d });
            AddItem("Operational Amplifier", new OperationalAmplifierWithSupply() { Position = new Vector2D(20, 20), SizeStep = MeasureUnit.ConvertTo(MeasureUnit.Millimeter, MeasureUnit.DefaultUnit, 1d) / 2d });
        }
    }
}
