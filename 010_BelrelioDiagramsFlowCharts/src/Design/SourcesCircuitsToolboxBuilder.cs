/*
 * Fills the sources toolbox category with battery, AC source and DC source items, each placed at
 * (20, 20), under the key and localized caption "Sources".
 */
using Belrelio.Diagrams.FlowCharts.Circuits;
namespace Belrelio.Diagrams.FlowCharts.Design
{
    public sealed class SourcesCircuitsToolboxBuilder : CircuitsToolboxBuilder
    {
        protected override string GetCategoryCaption()
        {
            return Localize("Sources");
        }
        protected override string GetCategoryName()
        {
            return "Sources";
        }
        protected override void CreateElements()
        {
            AddItem("Battery", new Battery() { Position = new Vector2D(20, 20) });
            AddItem("AC Source", new ACSource() { Position = new Vector2D(20, 20) });
            AddItem("DC Source", new DCSource() { Position = new Vector2D(20, 20) });
        }
    }
}
