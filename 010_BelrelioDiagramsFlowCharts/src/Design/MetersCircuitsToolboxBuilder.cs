/*
 * Fills the meters toolbox category with voltmeter, ammeter and wattmeter items. The same word,
 * "Meters", is used for both the category key and the caption.
 */
using Belrelio.Diagrams.FlowCharts.Circuits;
namespace Belrelio.Diagrams.FlowCharts.Design
{
    public sealed class MetersCircuitsToolboxBuilder : CircuitsToolboxBuilder
    {
        protected override string GetCategoryCaption()
        {
            return Localize("Meters");
        }
        protected override string GetCategoryName()
        {
            return "Meters";
        }
        protected override void CreateElements()
        {
            // Every item starts at (20, 20), the same position the other circuit toolbox builders
            // use.
            AddItem("Voltmeter", new Voltmeter() { Position = new Vector2D(20, 20) });
            AddItem("Ammeter", new Ammeter() { Position = new Vector2D(20, 20) });
            AddItem("Wattmeter", new Wattmeter() { Position = new Vector2D(20, 20) });
        }
    }
}
