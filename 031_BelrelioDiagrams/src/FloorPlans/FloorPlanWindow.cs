/*
 * Draws a window over a full background, with its glazing chosen by the stored Kind. Common puts
 * squares at both jambs on the axis, joined by a line. Casement adds half-size squares on the axis
 * and full squares offset by 0.75 Side, joined along that offset line. Glider staggers squares
 * into two overlapping sashes with a line for each.
 */
using System;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans;

[StoredClass("FloorPlans.Window")]
public class FloorPlanWindow : FloorPlanHitch
{
    public static readonly AutomatedPropertyKey KindPropertyKey = new AutomatedPropertyKey(FloorPlanWindowKind.Common);

    [AutomatedProperty]
    [UpdatesVisuals(true)]
    public FloorPlanWindowKind Kind
    {
        get => (FloorPlanWindowKind)GetValue(KindPropertyKey);
        set => SetValue(KindPropertyKey, value);
    }

    /// <summary>
    /// Capped at 6, or a third of the wall depth. For example, Height 20 gives min(6, 6.67) = 6.
    /// </summary>
    protected double Side => Math.Min(6, Height / 3);

    /// <summary>
    /// The square is centred at a local offset, so it rotates with the window like every other
    /// GetPoint shape.
    /// </summary>
    private void DrawSquare(IDrawingContext context, double centerX, double centerY, double side) =>
        DrawWhitePolygon(context, new[] {
            GetPoint(centerX - side / 2, centerY - side / 2),
            GetPoint(centerX - side / 2, centerY + side / 2),
            GetPoint(centerX + side / 2, centerY + side / 2),
            GetPoint(centerX + side / 2, centerY - side / 2)
        });

    protected override void DrawContent(IDrawingContext context)
    {
        DrawFullBackground(context);

        // Drawing runs between the inner edges of the end strips.
        var left = -AbsoluteWidth / 2 + Border;
        var right = AbsoluteWidth / 2 - Border;
        var pen = this.GetPen();

        switch (Kind)
        {
            case FloorPlanWindowKind.Common:
                DrawSquare(context, left + Side / 2, 0, Side);
                DrawSquare(context, right - Side / 2, 0, Side);
                context.DrawLine(GetPoint(left + Side, 0), GetPoint(right - Side, 0), pen);
                break;
            case FloorPlanWindowKind.Casement:
                DrawSquare(context, left + Side / 4, 0, Side / 2);
                DrawSquare(context, right - Side / 4, 0, Side / 2);
                DrawSquare(context, left + Side / 2, -Side * 0.75, Side);
                DrawSquare(context, right - Side / 2, -Side * 0.75, Side);
                context.DrawLine(GetPoint(left + Side, -Side * 0.75), GetPoint(right - Side, -Side * 0.75), pen);
                break;
            case FloorPlanWindowKind.Glider:
                // The left sash lies above the axis and the right sash below; both meet at a
                // stacked pair of squares at x = 0.
                DrawSquare(context, left + Side / 2, -Side / 2, Side);
                DrawSquare(context, 0, -Side / 2, Side);
                DrawSquare(context, 0, Side / 2, Side);
                DrawSquare(context, right - Side / 2, Side / 2, Side);
                context.DrawLine(GetPoint(left + Side, -Side / 2), GetPoint(-Side / 2, -Side / 2), pen);
                context.DrawLine(GetPoint(right - Side, Side / 2), GetPoint(Side / 2, Side / 2), pen);
                break;
        }
    }
}
