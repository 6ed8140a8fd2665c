/*
 * Defines the "Switches" toolbox category with four Switch items that share the caption "Switch"
 * and differ only in their IsOn, ShowButton and FlipElement settings.
 */
using Belrelio.Drawing;
using Belrelio.Diagrams.FlowCharts.Circuits;

namespace Belrelio.Diagrams.FlowCharts.Design
{
	/// <summary>
	/// Builds the toolbox category of these circuit elements.
	/// </summary>
	public sealed class SwitchesCircuitsToolboxBuilder : CircuitsToolboxBuilder
	{
		/// <inheritdoc/>
		protected override string GetCategoryCaption()
		{
			return Localize("Switches");
		}

		/// <inheritdoc/>
		protected override string GetCategoryName()
		{
			return "Switches";
		}

		/// <inheritdoc/>
		protected override void CreateElements()
		{
			// The four items are, in order: off, on, off with a button, and on with a button and
			// flipped.
			AddItem("Switch", new Switch()
			{
				Position = new Vector2D(20.0, 20.0), IsOn = false
			});
			AddItem("Switch", new Switch()
			{
				Position = new Vector2D(20.0, 20.0), IsOn = true
			});
			AddItem("Switch", new Switch()
			{
				Position = new Vector2D(20.0, 20.0), IsOn = false, ShowButton = true
			});
			AddItem("Switch", new Switch()
			{
				Position = new Vector2D(20.0, 20.0), IsOn = true, ShowButton = true, FlipElement = true
			});
		}
	}
}
