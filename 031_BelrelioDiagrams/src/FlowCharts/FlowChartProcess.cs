/*
 * Draws a plain rectangle filling Size and keeps the inherited margins and ports unchanged.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts;

/// <summary>
/// Process.
/// </summary>
[StoredClass("FlowCharts.Process")]
public class FlowChartProcess : TextBlockBase
{
    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    protected override void DrawContent(IDrawingContext context)
    {
        this.DrawRectangle(context, Vector2D.Empty, Size, 0);
    }
}
