/*
 * Defines the "Sources" toolbox category with battery, AC source and DC source items, each placed
 * at (20,20).
 */
using Belrelio.Drawing;
using Belrelio.Diagrams.FlowCharts.Circuits;

namespace Belrelio.Diagrams.FlowCharts.Design
{
	/// <summary>
	/// Builds the toolbox category of these circuit elements.
	/// </summary>
	public sealed class SourcesCircuitsToolboxBuilder : CircuitsToolboxBuilder
	{
		/// <inheritdoc/>
		protected override string GetCategoryCaption()
		{
			return Localize("Sources");
		}

		/// <inheritdoc/>
		protected override string GetCategoryName()
		{
			return "Sources";
		}

		/// <inheritdoc/>
		protected override void CreateElements()
		{
			// Only Position is set on each item. Battery and ACSource draw themselves using the
			// sizes given in their own classes.
			AddItem("Battery", new Battery()
			{
				Position = new Vector2D(20.0, 20.0)
			});
			AddItem("AC Source", new ACSource()
			{
				Position = new Vector2D(20.0, 20.0)
			});
			AddItem("DC Source", new DCSource()
			{
				Position = new Vector2D(20.0, 20.0)
			});
		}
	}
}
