/*
 * Places a circuit element dropped onto the diagram at the drop point and gives its text label a
 * starting offset of (20, 20) from that position.
 */
using Belrelio.Diagrams;
using Belrelio.Diagrams.FlowCharts;
using Belrelio.Diagrams.FlowCharts.Circuits;
using Belrelio.Drawing;
using System.Runtime;
namespace Belrelio.Diagrams.FlowCharts.Circuits
{
    [Initializer(typeof(CircuitElementBase))]
    public class CircuitElementBaseInitializer : Initializer<CircuitElementBase>
    {
        public override void Drop(CircuitElementBase element, Vector2D point)
        {
            element.Position = point;
            // The displacement is relative to Position, so the label stays at this offset wherever
            // the element is placed.
            element.TextDisplacement = new Vector2D(20, 20);
        }
    }
}
