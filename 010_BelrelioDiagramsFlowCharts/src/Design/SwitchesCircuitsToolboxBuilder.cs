/*
 * Fills the switches toolbox category with four Switch items under one label. They differ in IsOn,
 * ShowButton and FlipElement, so each starting state can be picked directly.
 */
using Belrelio.Diagrams.FlowCharts.Circuits;
namespace Belrelio.Diagrams.FlowCharts.Design
{
    public sealed class SwitchesCircuitsToolboxBuilder : CircuitsToolboxBuilder
    {
        protected override string GetCategoryCaption()
        {
            return Localize("Switches");
        }
        protected override string GetCategoryName()
        {
            return "Switches";
        }
        protected override void CreateElements()
        {
            AddItem("Switch", new Switch() { Position = new Vector2D(20, 20), IsOn = false });
            AddItem("Switch", new Switch() { Position = new Vector2D(20, 20), IsOn = true });
            // The last two items add ShowButton to the off and on states of the first two.
            AddItem("Switch", new Switch() { Position = new Vector2D(20, 20), IsOn = false, ShowButton = true });
            // Only this variant sets FlipElement, the same flag that a horizontal flip toggles in
            // the circuit transformer.
            AddItem("Switch", new Switch() { Position = new Vector2D(20, 20), IsOn = true, ShowButton = true, FlipElement = true });
        }
    }
}
