/*
 * Draws a pocket door. Each flap is drawn as a filled strip one third of the wall height deep,
 * centred on the axis. The strip is shifted so that part of its length lies inside the jamb, split
 * by RelativeClearance.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans;

[StoredClass("FloorPlans.Pocket")]
public class FloorPlanPocket : FloorPlanFlap
{
    private void DrawPocket(IDrawingContext context, double left, double right)
    {
        var d = Height / 6;
        DrawWhitePolygon(context, new[] {
            GetPoint(left, d),
            GetPoint(right, d),
            GetPoint(right, -d),
            GetPoint(left, -d)
        });
    }

    /// <summary>
    /// The strip spans length units in total. For example, with length 30 and a RelativeClearance
    /// of 0.2, it runs from 6 before the left border point to 24 after it.
    /// </summary>
    protected override void DrawLeftFlap(IDrawingContext context, double length) =>
        DrawPocket(context, -AbsoluteWidth / 2 + Border - length * RelativeClearance, -AbsoluteWidth / 2 + Border + length * (1 - RelativeClearance));

    protected override void DrawRightFlap(IDrawingContext context, double length) =>
        DrawPocket(context, AbsoluteWidth / 2 - Border - length * (1 - RelativeClearance), AbsoluteWidth / 2 - Border + length * RelativeClearance);
}
