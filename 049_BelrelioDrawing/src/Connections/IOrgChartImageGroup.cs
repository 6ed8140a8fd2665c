namespace Belrelio.Drawing.Connections;

/// <summary>
/// Marks a group that wraps an org chart node with its picture and label, so the org chart layout
/// moves the whole group instead of the node alone.
/// </summary>
public interface IOrgChartImageGroup
{
}
