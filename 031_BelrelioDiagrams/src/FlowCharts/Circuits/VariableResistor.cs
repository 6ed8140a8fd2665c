/*
 * Draws a variable resistor: the resistor body crossed by an arrow from (-5, 5) up to (5, -5).
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using System;

namespace Belrelio.Diagrams.FlowCharts.Circuits;

[StoredClass("Circuits.VariableResistor")]
public class VariableResistor : ResistorBase
{
    protected override void DrawElement(IDrawingContext context, Pen pen)
    {
        base.DrawElement(context, pen);
        DrawArrow(context, P(-5, 5), P(5, -5), pen, 3, Math.PI *0.1);
    }
}
