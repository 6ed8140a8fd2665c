/*
 * Supplies the circuit-symbol entries for a design toolbox. CircuitsToolboxBuilder fixes the group
 * caption, group name, localization section and priority that its subclasses share. Each sealed
 * subclass overrides only the category name and caption, and fills its category in CreateElements.
 * Every entry is added through AddItem with a caption string and a newly built element placed at
 * (20, 20). Variants of one symbol are separate instances of the same type that differ only by a
 * flag, so the same caption can appear more than once in a category.
 */
using Belrelio.Drawing;
using Belrelio.Diagrams.FlowCharts.Circuits;

namespace Belrelio.Diagrams.FlowCharts.Design
{
    /// <summary>
    /// Abstract, so it is never instantiated directly. Every subclass shown replaces both category
    /// overrides. GetGroupCaption, GetGroupName, GetLocalizeSectionName and Priority are inherited
    /// unchanged, which keeps all three categories in one Circuits group.
    /// </summary>
    public abstract class CircuitsToolboxBuilder : ToolboxBuilderBase
    {
        protected override string GetGroupCaption() => LocalizeGroup("Circuits", "Circuits");
        protected override string GetCategoryCaption() => Localize("Circuits");
        protected override string GetGroupName() => "Circuits";
        protected override string GetCategoryName() => "Circuits";
        protected override string GetLocalizeSectionName() => "Belrelio.Diagrams.FlowCharts.Circuits";
        public override int Priority => 10500;
    }

    /// <summary>
    /// The two Point entries differ only in IsFilled. The three Capacitor entries differ in
    /// IsElectrolytic or IsVariable, and the two Inductor entries differ in IsVariable.
    /// </summary>
    public sealed class FundamentalCircuitsToolboxBuilder : CircuitsToolboxBuilder
    {
        protected override string GetCategoryCaption() => Localize("Fundamental");
        protected override string GetCategoryName() => "Fundamental";
        protected override void CreateElements()
        {
            AddItem("Point", new CircuitPoint() { Position = new Vector2D(20, 20) });
            AddItem("Point", new CircuitPoint() { Position = new Vector2D(20, 20), IsFilled = true });
            AddItem("Capacitor", new Capacitor() { Position = new Vector2D(20, 20) });
            AddItem("Electrolytic Capacitor", new Capacitor() { Position = new Vector2D(20, 20), IsElectrolytic = true });
            AddItem("Variable Capacitor", new Capacitor() { Position = new Vector2D(20, 20), IsVariable = true });
            AddItem("Lamp", new Lamp() { Position = new Vector2D(20, 20) });
            AddItem("Inductor", new Inductor() { Position = new Vector2D(20, 20) });
            AddItem("Variable Inductor", new Inductor() { Position = new Vector2D(20, 20), IsVariable = true });
            AddItem("Plug & Jack", new PlugAndJack() { Position = new Vector2D(20, 20) });
            AddItem("Earth ground", new EarthGround() { Position = new Vector2D(20, 20) });
            AddItem("Chassis ground", new ChassisGround() { Position = new Vector2D(20, 20) });
            AddItem("Ground", new SimpleGround() { Position = new Vector2D(20, 20) });
            AddItem("Aerial", new Aerial() { Position = new Vector2D(20, 20) });
            AddItem("Loudspeaker", new Loudspeaker() { Position = new Vector2D(20, 20) });
            AddItem("Microphone", new Microphone() { Position = new Vector2D(20, 20) });
            AddItem("Motor", new Motor() { Position = new Vector2D(20, 20) });
        }
    }

    /// <summary>
    /// Adds every resistor type twice in a row, first with UseIEEESymbol false and then true. Each
    /// pair shares a caption and differs only in that flag.
    /// </summary>
    public sealed class ResistorsCircuitsToolboxBuilder : CircuitsToolboxBuilder
    {
        protected override string GetCategoryCaption() => Localize("Resistors");
        protected override string GetCategoryName() => "Resistors";
        protected override void CreateElements()
        {
            AddItem("Resistor", new Resistor() { Position = new Vector2D(20, 20), UseIEEESymbol = false });
            AddItem("Resistor", new Resistor() { Position = new Vector2D(20, 20), UseIEEESymbol = true });
            AddItem("Variable Resistor", new VariableResistor() { Position = new Vector2D(20, 20), UseIEEESymbol = false });
            AddItem("Variable Resistor", new VariableResistor() { Position = new Vector2D(20, 20), UseIEEESymbol = true });
            AddItem("Photo Resistor", new PhotoResistor() { Position = new Vector2D(20, 20), UseIEEESymbol = false });
            AddItem("Photo Resistor", new PhotoResistor() { Position = new Vector2D(20, 20), UseIEEESymbol = true });
            AddItem("Thermistor", new Thermistor() { Position = new Vector2D(20, 20), UseIEEESymbol = false });
            AddItem("Thermistor", new Thermistor() { Position = new Vector2D(20, 20), UseIEEESymbol = true });
            AddItem("Potentiometer", new Potentiometer() { Position = new Vector2D(20, 20), UseIEEESymbol = false });
            AddItem("Potentiometer", new Potentiometer() { Position = new Vector2D(20, 20), UseIEEESymbol = true });
        }
    }

    /// <summary>
    /// The NPN and PNP entries are both Transistor, and the two JFET entries are both
    /// FieldTransistor. The second entry of each pair sets IsPNP, so the P variant is chosen by
    /// that flag rather than by a separate type.
    /// </summary>
    public sealed class SemiconductorsCircuitsToolboxBuilder : CircuitsToolboxBuilder
    {
        protected override string GetCategoryCaption() => Localize("Semiconductors");
        protected override string GetCategoryName() => "Semiconductors";
        protected override void CreateElements()
        {
            AddItem("Diode", new Diode() { Position = new Vector2D(20, 20) });
            AddItem("Zener Diode", new ZenerDiode() { Position = new Vector2D(20, 20) });
            AddItem("Tunnel Diode", new TunnelDiode() { Position = new Vector2D(20, 20) });
            AddItem("Varator", new VaratorDiode() { Position = new Vector2D(20, 20) });
            AddItem("Schottky Diode", new SchottkyDiode() { Position = new Vector2D(20, 20) });
            AddItem("Photo Diode", new PhotoDiode() { Position = new Vector2D(20, 20) });
            AddItem("LED", new LED() { Position = new Vector2D(20, 20) });
            AddItem("NPN Transistor", new Transistor() { Position = new Vector2D(20, 20) });
            AddItem("PNP Transistor", new Transistor() { Position = new Vector2D(20, 20), IsPNP = true });
            AddItem("JFET N-Channel Transistor", new FieldTransistor() { Position = new Vector2D(20, 20) });
            AddItem("JFET P-Channel Transistor", new FieldTransistor() { Position = new Vector2D(20, 20), IsPNP = true });
        }
    }
}
