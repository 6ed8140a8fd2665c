/*
 * Base diode drawing on an 8 by 4 footprint. DrawElement calls three overridable steps in turn:
 * the lead line, the triangle and the bar. Variants replace only the step they change.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
    public abstract class DiodeBase: CircuitLinearElement
    {
        #region Constructor

        protected DiodeBase()
        {
        }

        #endregion

        protected override Vector2D ElementSize
        {
            get { return new Vector2D(8,4); }
        }

        protected override void DrawElement(IDrawingContext context, Pen pen)
        {
            // The lead is drawn first, so the triangle, drawn with Fill, covers the lead where
            // they overlap.
            DrawCon(context, pen);
            DrawSymbol(context, pen);
            DrawSlash(context, pen);           
        }

        protected virtual void DrawSlash(IDrawingContext context, Pen pen)
        {
            // The bar sits at x = 2, through the triangle's tip.
            context.DrawLine(P(2, -2), P(2, 2), pen);
        }

        protected virtual void DrawCon(IDrawingContext context, Pen pen)
        {
        //   |-|/-|
            context.DrawLine(P(-4, 0), P(4, 0), pen);
        }

        protected virtual void DrawSymbol(IDrawingContext context, Pen pen)
        {
        //   |>|--|
            context.DrawPolygon(new[]{ P(-2, 2), P(-2, -2), P(2, 0)}, Fill, pen);
        }
    }
}
