/*
 * Draws a background grid of lines, clipped to the visible part of a page and aligned to an
 * origin. Line spacing is GridSpacing times Scale, doubled as needed so lines don't crowd when
 * zoomed out. DrawGrid picks the pen and the bounds, then runs DrawGridLines once for each
 * direction.
 */
using System;

namespace Belrelio.Drawing;

public class GridPresenter {
    readonly Pen defaultGridPen = new Pen(new SolidFill(Color.FromArgb(255, 220, 220, 220)), 1, LinePattern.Solid, 0, StrokeCap.Round, StrokeJoin.Round);

    public double GridSpacing { get; set; }

    public void DrawGrid(Rectangle2D pageBounds, Rectangle2D clipRectangle, Vector2D origin, IDrawingContext context, Color gridColor) {
        // A transparent grid colour falls back to the default pen.
        var gridPen = gridColor.IsTransparent ? defaultGridPen : new Pen(new SolidFill(gridColor), 1, LinePattern.Solid, 0, StrokeCap.Round, StrokeJoin.Round);
        var bounds = clipRectangle & pageBounds;
        DrawGridLines(Direction.Horizontal, bounds, origin, gridPen, context);
        DrawGridLines(Direction.Vertical, bounds, origin, gridPen, context);
    }

    void DrawGridLines(Direction direction, Rectangle2D bounds, Vector2D origin, Pen gridPen, IDrawingContext context) {
        var anotherDirection = Vector2D.PerpendicularDirection(direction);
        var gridSpacing = GridSpacing * Scale;
        // Doubles the spacing until lines are at least 10 units apart after scaling. A zero or
        // negative spacing draws no lines.
        if (gridSpacing <= 0) {
            return;
        }
        while (gridSpacing < 10) {
            gridSpacing *= 2;
        }

        // Starts at the first grid line at or after the bounds edge. With origin 0, edge 25 and
        // spacing 10, index is 3, so a bounds width of 50 gives lines at 30, 40, 50, 60 and 70.
        var index = (int)Math.Ceiling((bounds.Location[direction] - origin[direction]) / gridSpacing);
        var pos = index * gridSpacing + origin[direction];
        var max = bounds.Location[direction] + bounds.Size[direction];
        while (pos < max) {
            var p1 = new Vector2D(direction, pos, bounds.Location[anotherDirection]);
            var p2 = new Vector2D(direction, pos, bounds.Location[anotherDirection] + bounds.Size[anotherDirection]);
            context.DrawLine(p1, p2, gridPen);
            index++;
            // Recomputing the position from index, rather than adding the spacing each time, keeps
            // rounding error from building up over many lines.
            pos = index * gridSpacing + origin[direction];
        }
    }

    public double Scale { get; set; } = 1.0;
}
