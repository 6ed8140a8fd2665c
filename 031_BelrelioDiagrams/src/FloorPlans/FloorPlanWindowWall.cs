/*
 * Draws a wall segment as five full-height white posts spaced evenly along x, with four thinner
 * white panes centred vertically between them, all outlined with the shape's pen.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Diagrams.FloorPlans
{
    [StoredClass("FloorPlans.WindowWall")]
    public class FloorPlanWindowWall : RectangleBase
    {
        protected void DrawWhitePolygon(IDrawingContext context, IEnumerable<Vector2D> points)
        {
            context.DrawPolygon(points, FillPattern.White, DrawingContextExtensions.GetPen(this));
        }

        /// <summary>
        /// The rectangle spans left to right in x and is centred on Size.Y / 2 with the given
        /// height.
        /// </summary>
        protected void DrawRect(IDrawingContext context, double left, double right, double height)
        {
            DrawWhitePolygon(context,new Vector2D[] {
                new Vector2D(left, Size.Y/2 - height/2),
                new Vector2D(left, Size.Y/2 + height/2),
                new Vector2D(right, Size.Y/2 + height/2),
                new Vector2D(right, Size.Y/2 - height/2)});
        }
        protected override void DrawContent(IDrawingContext context)
        {
            // winHeight is the post width, at most a fifth of Size.X, and winWidth is the gap each
            // pane fills. With Size 500 by 20, the posts are 20 wide at 0, 120, 240, 360 and 480,
            // and the panes are 100 wide and 4 tall.
            double winHeight = Math.Min(Size.Y, Size.X / 5);
            double winWidth = (Size.X - 5 * winHeight) / 4;
            double height = Size.Y / 5;
            for (int i = 0; i < 5; i++)
            {
                DrawRect(context, i * (winHeight + winWidth), i * (winHeight + winWidth) + winHeight, Size.Y);
            }
            for (int i = 0; i < 4; i++)
            {
                DrawRect(context, i * (winHeight + winWidth) + winHeight, i * (winHeight + winWidth) + winHeight + winWidth, height);
            }
        }
    }
}
