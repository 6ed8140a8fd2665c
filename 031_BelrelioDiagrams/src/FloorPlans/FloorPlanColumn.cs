/*
 * Draws a column as a rectangle or an ellipse, chosen by the stored Kind property, with an
 * I-shaped reinforcement outline inside it. Everything is drawn in local coordinates from the
 * origin to Size. The outline's inset from the edge depends on Kind. Its bar thickness is capped
 * at 10 units and also scaled down with the column's width and height, so small columns still get
 * a proportional mark.
 */
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans;

[StoredClass("FloorPlans.Column")]
public class FloorPlanColumn : RectangleBase
{
    /// <summary>
    /// New columns start with the "Solid shape" style, so they draw filled unless the style is
    /// changed.
    /// </summary>
    public FloorPlanColumn() => StyleName = "Solid shape";

    public static readonly AutomatedPropertyKey KindPropertyKey = new AutomatedPropertyKey(FloorPlanColumnKind.Rectangular);

    [AutomatedProperty]
    [UpdatesVisuals(true)]
    public FloorPlanColumnKind Kind
    {
        get => (FloorPlanColumnKind)GetValue(KindPropertyKey);
        set => SetValue(KindPropertyKey, value);
    }

    protected override void DrawContent(IDrawingContext context)
    {
        // The inset fraction stays 0.1 if Kind matches neither case; then no outer outline is
        // drawn, but the inner mark still is.
        double a = 0.1;
        switch (Kind)
        {
            case FloorPlanColumnKind.Rectangular:
                this.DrawRectangle(context, Vector2D.Empty, Size, 0);
                a = 0.15; //на 15%
                break;
            case FloorPlanColumnKind.Circular:
                this.DrawEllipse(context, Vector2D.Empty, Size);
                a = 0.25; //на 25%
                break;
        }
        //для обоих случаев существует такая отрисовка
        var w = Size.X;
        var h = Size.Y;
        // Example: w = 100, h = 200, rectangular gives a = 0.15, dw = 15, dh = 30 and d = min(10,
        // 20, 20) = 10.
        var d = MathUtilities.Min(10, w / 5, h / 10); //толщина линий на 10 ед. или на 20% от ширины колонны

        var dw = w * a; //заново определяем ширину из-за наложения рамки
        var dh = h * a; //заново определяем высоту из-за наложения рамки

        // With that example, the points trace a top bar from x 15 to 85 at y 30 to 40. A stem from
        // x 45 to 55 runs down to y 160, and a bottom bar sits at y 160 to 170.
        var points = new List<Vector2D> //координаты арматуры
        {
            new Vector2D(dw, dh),
            new Vector2D(w - dw, dh),
            new Vector2D(w - dw, dh + d),
            new Vector2D(w / 2 + d / 2, dh + d),
            new Vector2D(w / 2 + d / 2, h - dh - d),
            new Vector2D(w - dw, h - dh - d),
            new Vector2D(w - dw, h - dh),
            new Vector2D(dw, h - dh),
            new Vector2D(dw, h - dh - d),
            new Vector2D(w / 2 - d / 2, h - dh - d),
            new Vector2D(w / 2 - d / 2, dh + d),
            new Vector2D(w / 2 - d / 2, dh + d),
            new Vector2D(dw, dh + d)
        };
        this.DrawClosedPolyLine(context, points.ToArray());
    }
}
