/*
 * Defines the "LogicGates" toolbox category with seven gate items, AND, OR, NOT, XOR, NAND, NOR
 * and NXOR, each placed at (20,20).
 */
using Belrelio.Drawing;
using Belrelio.Diagrams.FlowCharts.Circuits;

namespace Belrelio.Diagrams.FlowCharts.Design
{
	/// <summary>
	/// Builds the toolbox category of these circuit elements.
	/// </summary>
	public sealed class LogicGatesToolboxBuilder : CircuitsToolboxBuilder
	{
		/// <inheritdoc/>
		protected override string GetCategoryCaption()
		{
			// The caption is localized with a space, while the category name below has no space.
			return Localize("Logic Gates");
		}

		/// <inheritdoc/>
		protected override string GetCategoryName()
		{
			return "LogicGates";
		}

		/// <inheritdoc/>
		protected override void CreateElements()
		{
			// The items are added in the order shown, and each keeps the default values of its
			// remaining properties.
			AddItem("AND", new LogicGateAND()
			{
				Position = new Vector2D(20.0, 20.0)
			});
			AddItem("OR", new LogicGateOR()
			{
				Position = new Vector2D(20.0, 20.0)
			});
			AddItem("NOT", new LogicGateNOT()
			{
				Position = new Vector2D(20.0, 20.0)
			});
			AddItem("XOR", new LogicGateXOR()
			{
				Position = new Vector2D(20.0, 20.0)
			});
			AddItem("NAND", new LogicGateNAND()
			{
				Position = new Vector2D(20.0, 20.0)
			});
			AddItem("NOR", new LogicGateNOR()
			{
				Position = new Vector2D(20.0, 20.0)
			});
			AddItem("NXOR", new LogicGateNXOR()
			{
				Position = new Vector2D(20.0, 20.0)
			});
		}
	}
}
