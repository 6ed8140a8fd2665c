/*
 * Defines the "Integrated" toolbox category with two operational amplifier items, one without a
 * supply and one with a supply. Both are placed at (20,20) and share the same caption.
 */
using Belrelio.Drawing;
using Belrelio.Diagrams.FlowCharts.Circuits;

namespace Belrelio.Diagrams.FlowCharts.Design
{
	/// <summary>
	/// Builds the toolbox category of these circuit elements.
	/// </summary>
	public sealed class IntegratedCircuitsToolboxBuilder : CircuitsToolboxBuilder
	{
		/// <inheritdoc/>
		protected override string GetCategoryCaption()
		{
			// The caption is localized, while the name returned below is the fixed string.
			return Localize("Integrated");
		}

		/// <inheritdoc/>
		protected override string GetCategoryName()
		{
			return "Integrated";
		}

		/// <inheritdoc/>
		protected override void CreateElements()
		{
			// SizeStep is half a millimetre in the default unit. For example, if the default unit
			// is the millimetre, the step is 0.5.
			AddItem("Operational Amplifier", new OperationalAmplifier()
			{
				Position = new Vector2D(20.0, 20.0), SizeStep = MeasureUnit.ConvertTo(MeasureUnit.Millimeter, MeasureUnit.DefaultUnit) / 2.0
			});
			AddItem("Operational Amplifier", new OperationalAmplifierWithSupply()
			{
				Position = new Vector2D(20.0, 20.0), SizeStep = MeasureUnit.ConvertTo(MeasureUnit.Millimeter, MeasureUnit.DefaultUnit) / 2.0
			});
		}
	}
}
