/*
 * A document shape that gets the style name "Remark" when constructed and clears every port its
 * base registers.
 */
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts;

/// <summary>
/// Notes.
/// </summary>
[StoredClass("MindMap.Note")]
public class MindMapNote : Belrelio.Diagrams.AdvancedShapes.DocumentShape
{
    public MindMapNote()
	{
        StyleName = "Remark";
	}

    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    protected override void RegisterPorts()
    {
        base.RegisterPorts();
        Ports.Clear();
    }
}
