/*
 * A cloud callout that is flagged as a callout when constructed and offers no connection ports.
 */
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts;

/// <summary>
/// Cloud callout.
/// </summary>
[StoredClass("MindMap.CloudCallout")]
public class MindMapCloudCallout : Belrelio.Diagrams.AdvancedShapes.CloudCallout
{
    public MindMapCloudCallout()
    {
        IsCallout = true;
    }

    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    protected override void RegisterPorts()
    {
        base.RegisterPorts();
        // This runs after the base registration, so every port the base added is removed.
        Ports.Clear();
    }
}
