/*
 * Fills the logic gates toolbox category with seven items, one for each gate class. Each item is a
 * new instance placed at (20, 20).
 */
using Belrelio.Diagrams.FlowCharts.Circuits;
namespace Belrelio.Diagrams.FlowCharts.Design
{
    public sealed class LogicGatesToolboxBuilder : CircuitsToolboxBuilder
    {
        protected override string GetCategoryCaption()
        {
            return Localize("Logic Gates");
        }
        protected override string GetCategoryName()
        {
            // The category name is a fixed key without a space, while the caption shown to users
            // is localized from "Logic Gates". Changing the key could break anything that looks
            // the category up by name.
            return "LogicGates";
        }
        protected override void CreateElements()
        {
            // Each AddItem call passes its own new gate instance, so the toolbox items share no
            // object.
            AddItem("AND", new LogicGateAND() { Position = new Vector2D(20, 20) });
            AddItem("OR", new LogicGateOR() { Position = new Vector2D(20, 20) });
            AddItem("NOT", new LogicGateNOT() { Position = new Vector2D(20, 20) });
            AddItem("XOR", new LogicGateXOR() { Position = new Vector2D(20, 20) });
            AddItem("NAND", new LogicGateNAND() { Position = new Vector2D(20, 20) });
            AddItem("NOR", new LogicGateNOR() { Position = new Vector2D(20, 20) });
            AddItem("NXOR", new LogicGateNXOR() { Position = new Vector2D(20, 20) });
        }
    }
}
