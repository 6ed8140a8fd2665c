/*
 * Adds helpers for shapes drawn inside the largest square centred in Size. Radius is half its
 * side, and the Draw helpers draw a square, circle or diamond filling it, with or without a fill
 * pattern. RegisterPorts places the four side ports on that square instead of on the full
 * rectangle.
 */
using System;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    public abstract class SquareTextBlockBase : TextBlockBase
    {
        protected double Radius
        {
            get
            {
                // For Size 120×80, Radius is 40, so the centred square is 80×80 with its corner at
                // (20,0).
                return Math.Min(Size.X, Size.Y) / 2;
            }
        }

        protected void DrawFullSquare(IDrawingContext context, double cornerRadius = 0)
        {
            this.DrawRectangle(context, Size / 2 - new Vector2D(Radius, Radius), new Vector2D(Radius, Radius) * 2, cornerRadius);
        }

        protected void DrawFullCircle(IDrawingContext context)
        {
            this.DrawEllipseByCenter(context, Size / 2, new Vector2D(Radius, Radius));
        }

        protected void DrawFullDiamond(IDrawingContext context)
        {
            this.DrawDiamond(context, Size / 2 - new Vector2D(Radius, Radius), new Vector2D(Radius, Radius) * 2);
        }

        protected void DrawFullSquare(IDrawingContext context, FillPattern fillPattern, double cornerRadius = 0)
        {
            this.DrawRectangle(context, Size / 2 - new Vector2D(Radius, Radius), new Vector2D(Radius, Radius) * 2, fillPattern, cornerRadius);
        }

        protected void DrawFullCircle(IDrawingContext context, FillPattern fillPattern)
        {
            this.DrawEllipseByCenter(context, Size / 2, new Vector2D(Radius, Radius), fillPattern);
        }

        protected void DrawFullDiamond(IDrawingContext context, FillPattern fillPattern)
        {
            this.DrawDiamond(context, Size / 2 - new Vector2D(Radius, Radius), new Vector2D(Radius, Radius) * 2, fillPattern);
        }

        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            // Each side port is Radius away from the centre along its axis, so it sits on the
            // inscribed square or circle rather than the outer edge.
            RegisterPort(leftPortName, () => new Vector2D(Size.X / 2 - Radius, Size.Y / 2), 180);
            RegisterPort(rightPortName, () => new Vector2D(Size.X / 2 + Radius, Size.Y / 2), 0);
            RegisterPort(topPortName, () => new Vector2D(Size.X / 2, Size.Y / 2 - Radius), 270);
            RegisterPort(bottomPortName, () => new Vector2D(Size.X / 2, Size.Y / 2 + Radius), 90);
        }
    }
}
