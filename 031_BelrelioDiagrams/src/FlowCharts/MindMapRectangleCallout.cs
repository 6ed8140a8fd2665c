/*
 * A rectangle callout whose RegisterPorts calls the base and then clears Ports, so it offers no
 * connection points.
 */
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts;

/// <summary>
/// Rectangle callout.
/// </summary>
[StoredClass("MindMap.RectangleCallout")]
public class MindMapRectangleCallout : Belrelio.Diagrams.AdvancedShapes.RectangleCallout
{
    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    protected override void RegisterPorts()
    {
        base.RegisterPorts();
        Ports.Clear();
    }
}
