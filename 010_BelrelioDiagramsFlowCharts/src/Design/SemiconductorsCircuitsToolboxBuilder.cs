/*
 * Fills the semiconductors toolbox category with six diode variants, an LED, and bipolar and
 * field-effect transistors, eleven items in all. Each item starts at (20, 20).
 */
using Belrelio.Diagrams.FlowCharts.Circuits;
namespace Belrelio.Diagrams.FlowCharts.Design
{
    public sealed class SemiconductorsCircuitsToolboxBuilder : CircuitsToolboxBuilder
    {
        protected override string GetCategoryCaption()
        {
            return Localize("Semiconductors");
        }
        protected override string GetCategoryName()
        {
            return "Semiconductors";
        }
        protected override void CreateElements()
        {
            AddItem("Diode", new Diode() { Position = new Vector2D(20, 20) });
            AddItem("Zener Diode", new ZenerDiode() { Position = new Vector2D(20, 20) });
            AddItem("Tunnel Diode", new TunnelDiode() { Position = new Vector2D(20, 20) });
            // The label "Varator" is the text this item is added under; other code that matches
            // item labels must use the same spelling.
            AddItem("Varator", new VaratorDiode() { Position = new Vector2D(20, 20) });
            AddItem("Schottky Diode", new SchottkyDiode() { Position = new Vector2D(20, 20) });
            AddItem("Photo Diode", new PhotoDiode() { Position = new Vector2D(20, 20) });
            AddItem("LED", new LED() { Position = new Vector2D(20, 20) });
            AddItem("NPN Transistor", new Transistor() { Position = new Vector2D(20, 20) });
            // The NPN and PNP items use the same Transistor class. Only IsPNP = true marks the PNP
            // item; the NPN item leaves IsPNP unset.
            AddItem("PNP Transistor", new Transistor() { Position = new Vector2D(20, 20), IsPNP = true });
            // FieldTransistor reuses IsPNP to mark the P-channel item, and the N-channel item
            // leaves it unset.
            AddItem("JFET N-Channel Transistor", new FieldTransistor() { Position = new Vector2D(20, 20) });
            AddItem("JFET P-Channel Transistor", new FieldTransistor() { Position = new Vector2D(20, 20), IsPNP = true });
        }
    }
}
