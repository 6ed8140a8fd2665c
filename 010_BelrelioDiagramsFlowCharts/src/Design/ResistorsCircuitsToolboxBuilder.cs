/*
 * Fills the resistors toolbox category with five resistor kinds. Each kind is added twice under
 * the same label, once with UseIEEESymbol false and once with it true, giving ten items in all.
 */
using Belrelio.Diagrams.FlowCharts.Circuits;
namespace Belrelio.Diagrams.FlowCharts.Design
{
    public sealed class ResistorsCircuitsToolboxBuilder : CircuitsToolboxBuilder
    {
        protected override string GetCategoryCaption()
        {
            return Localize("Resistors");
        }
        protected override string GetCategoryName()
        {
            return "Resistors";
        }
        protected override void CreateElements()
        {
            // Paired items differ only in UseIEEESymbol, so the toolbox shows both symbol styles
            // side by side for every kind. A new resistor type needs both calls to keep the
            // pattern.
            AddItem("Resistor", new Resistor() { Position = new Vector2D(20, 20), UseIEEESymbol = false });
            AddItem("Resistor", new Resistor() { Position = new Vector2D(20, 20), UseIEEESymbol = true });
            AddItem("Variable Resistor", new VariableResistor() { Position = new Vector2D(20, 20), UseIEEESymbol = false });
            AddItem("Variable Resistor", new VariableResistor() { Position = new Vector2D(20, 20), UseIEEESymbol = true });
            AddItem("Photo Resistor", new PhotoResistor() { Position = new Vector2D(20, 20), UseIEEESymbol = false });
            AddItem("Photo Resistor", new PhotoResistor() { Position = new Vector2D(20, 20), UseIEEESymbol = true });
            AddItem("Thermistor", new Thermistor() { Position = new Vector2D(20, 20), UseIEEESymbol = false });
            AddItem("Thermistor", new Thermistor() { Position = new Vector2D(20, 20), UseIEEESymbol = true });
            // The potentiometer pair follows the same false-then-true order as the other kinds, so
            // the non-IEEE variant always comes first in each pair.
            AddItem("Potentiometer", new Potentiometer() { Position = new Vector2D(20, 20), UseIEEESymbol = false });
            AddItem("Potentiometer", new Potentiometer() { Position = new Vector2D(20, 20), UseIEEESymbol = true });
        }
    }
}
