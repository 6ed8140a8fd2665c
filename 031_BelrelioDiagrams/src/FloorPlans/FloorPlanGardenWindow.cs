/*
 * Draws a garden window. The opening outline is drawn first with a white pen as the ledge. One
 * white polygon then forms a frame that reaches from the wall edge at Height/2 out by Callout,
 * which is 3·Height. The frame is four vertical bars of thickness t joined by a top bar, with
 * three panes of width s left open toward the wall.
 */
using System;
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans
{
    /// <summary>
    /// Represents a garden window.
    /// </summary>
    [StoredClass("FloorPlans.GardenWindow")]
    public class FloorPlanGardenWindow : FloorPlanHitch
    {
        #region Private Properties

        /// <summary>
        /// Gets the thickness of a window.
        /// </summary>
        protected double WindowThickness => Math.Min(AbsoluteWidth / 4, 10);

        /// <summary>
        /// Gets the callout size.
        /// </summary>
        protected double Callout => Height * 3;

        #endregion

        #region Protected Methods
        /// <inheritdoc />
        protected override void DrawContent(IDrawingContext context)
        {
            // Ledge
            DrawWhitePolygon(context, GetPerimeterPoints(), new Pen(FillPattern.White, StrokeWidth));

            double a = Height / 2;
            // Central window
            List<Vector2D> l = new List<Vector2D>();

            double t = WindowThickness;
            // Four bars plus three panes fill AbsoluteWidth. Because t = min(W/4, 10), s is 0 for
            // widths up to 40 and (W − 40)/3 beyond. For example, W = 100 gives t = 10 and s = 20.
            double s = (AbsoluteWidth - 4 * t) / 3;
            double c = Callout;
            double w1 = -AbsoluteWidth / 2;
            double w2 = AbsoluteWidth / 2;

            // The outline runs up the left outer edge, across the top and down the right edge,
            // then back leftward along the wall side, dipping into each pane gap.
            l.Add(GetPoint(w1, a));
            l.Add(GetPoint(w1, a - c));
            l.Add(GetPoint(w2, a - c));
            l.Add(GetPoint(w2, a));
            l.Add(GetPoint(w2 - t, a));
            l.Add(GetPoint(w2 - t, a - c + t));
            l.Add(GetPoint(w2 - t - s, a - c + t));
            l.Add(GetPoint(w2 - t - s, a));
            l.Add(GetPoint(w2 - t - s - t, a));
            l.Add(GetPoint(w2 - t - s - t, a - c + t));
            l.Add(GetPoint(w1 + t + s + t, a - c + t));
            l.Add(GetPoint(w1 + t + s + t, a));
            l.Add(GetPoint(w1 + t + s, a));
            l.Add(GetPoint(w1 + t + s, a - c + t));
            l.Add(GetPoint(w1 + t, a - c + t));
            l.Add(GetPoint(w1 + t, a));

            DrawWhitePolygon(context, l, null);
        }

        #endregion
    }
}
