using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts;

/// <summary>
/// Rectangle blocks for building shapes while mind mapping.
/// </summary>
[StoredClass("MindMap.Node")]
public class MindMapNode : RectangleBlock
{
}
