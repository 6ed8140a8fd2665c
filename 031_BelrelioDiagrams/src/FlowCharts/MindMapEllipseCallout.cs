/*
 * An ellipse callout that registers the base ports and then clears them, leaving nothing to
 * connect to.
 */
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts;

/// <summary>
/// Ellipse callout.
/// </summary>
[StoredClass("MindMap.EllipseCallout")]
public class MindMapEllipseCallout : Belrelio.Diagrams.AdvancedShapes.EllipseCallout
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
