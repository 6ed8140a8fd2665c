/*
 * A rectangle block that keeps its base ports and adds two more on each side, at a quarter and
 * three quarters along it. Each new port uses the same direction value as the other ports on that
 * side.
 */
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts;

/// <summary>
/// Rectangle block.
/// </summary>
[StoredClass("MindMap.Rectangle")]
public class MindMapRectangle : RectangleBlock
{
    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    protected override void RegisterPorts()
    {
        base.RegisterPorts();
        // Size is scaled per component. For 200 by 100, left1 is at (0, 25), top2 at (150, 0) and
        // bottom1 at (50, 100).
        RegisterPort("left1", () => Size.MultiplyComponents(new Vector2D(0, 0.25)), 180);
        RegisterPort("left2", () => Size.MultiplyComponents(new Vector2D(0, 0.75)), 180);
        RegisterPort("right1", () => Size.MultiplyComponents(new Vector2D(1, 0.25)), 0);
        RegisterPort("right2", () => Size.MultiplyComponents(new Vector2D(1, 0.75)), 0);
        RegisterPort("top1", () => Size.MultiplyComponents(new Vector2D(0.25, 0)), 270);
        RegisterPort("top2", () => Size.MultiplyComponents(new Vector2D(0.75, 0)), 270);
        RegisterPort("bottom1", () => Size.MultiplyComponents(new Vector2D(0.25, 1)), 90);
        RegisterPort("bottom2", () => Size.MultiplyComponents(new Vector2D(0.75, 1)), 90);
    }
}
