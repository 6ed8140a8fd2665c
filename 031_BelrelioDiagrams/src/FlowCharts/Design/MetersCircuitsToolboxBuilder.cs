/*
 * Defines the "Meters" toolbox category with voltmeter, ammeter and wattmeter items, each placed
 * at (20,20).
 */
using Belrelio.Drawing;
using Belrelio.Diagrams.FlowCharts.Circuits;

namespace Belrelio.Diagrams.FlowCharts.Design
{
	/// <summary>
	/// Builds the toolbox category of these circuit elements.
	/// </summary>
	public sealed class MetersCircuitsToolboxBuilder : CircuitsToolboxBuilder
	{
		/// <inheritdoc/>
		protected override string GetCategoryCaption()
		{
			return Localize("Meters");
		}

		/// <inheritdoc/>
		protected override string GetCategoryName()
		{
			return "Meters";
		}

		/// <inheritdoc/>
		protected override void CreateElements()
		{
			// Only Position is set, so every other property of each item keeps its default value.
			AddItem("Voltmeter", new Voltmeter()
			{
				Position = new Vector2D(20.0, 20.0)
			});
			AddItem("Ammeter", new Ammeter()
			{
				Position = new Vector2D(20.0, 20.0)
			});
			AddItem("Wattmeter", new Wattmeter()
			{
				Position = new Vector2D(20.0, 20.0)
			});
		}
	}
}
