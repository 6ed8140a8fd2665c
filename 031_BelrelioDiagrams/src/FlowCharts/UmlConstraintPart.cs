/*
 * One section of a constraint shape. When IsUp() is true it draws a box with a folded top-right
 * corner, otherwise a box open at the top. Each branch fills the shape first with no outline and
 * then strokes the outline over it.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using System;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Uml.ConstraintPart
    /// </summary>
    [StoredClass("Uml.ConstraintPart")]
    public class UmlConstraintPart : ScalableCompositeBlockPart
    {
        /// <summary>
        /// The fold size is 60% of the shorter side of Bounds; e.g. 50 by 30 gives 18.
        /// </summary>
        protected double AbsoluteDisplacement => Math.Min(Bounds.Width, Bounds.Height) * 0.6;

        protected override void DrawContent(IDrawingContext context)
        {
            if (IsUp())
            {
                double displacment = AbsoluteDisplacement;
                // The bottom edge is drawn with the fill pattern as the pen, at width 2, and not
                // with the stroke.
                context.DrawLine(Bounds.BottomLeft, Bounds.BottomRight,new Pen(Fill,2,LinePattern.Solid,0,StrokeCap.Round,StrokeJoin.Round));
                // The fill runs from bottom-left up, along the top to the fold, in around the
                // fold, and down the right side, so the cut-off corner is left unfilled.
                context.DrawPolygon(new []{Bounds.BottomLeft,
                    Bounds.TopLeft,Bounds.TopRight + new Vector2D(-displacment,0),
                    Bounds.TopRight + new Vector2D(-displacment,displacment),
                    Bounds.TopRight + new Vector2D(0,displacment),Bounds.BottomRight}, 
                    Fill, Pen.Transparent);
                // The outline stops at bottom-right without closing, so the bottom edge gets no
                // stroke.
                this.DrawPolyLine(context, Bounds.BottomLeft, Bounds.TopLeft,Bounds.TopRight + new Vector2D(-displacment,0),
                    Bounds.TopRight + new Vector2D(-displacment,displacment),
                    Bounds.TopRight + new Vector2D(0,displacment),Bounds.BottomRight);
                // The fold triangle is drawn by its own call, with the element's own fill and
                // outline.
                this.DrawPolygon(context, Bounds.TopRight + new Vector2D(-displacment,0),
                    Bounds.TopRight + new Vector2D(-displacment,displacment),
                    Bounds.TopRight + new Vector2D(0,displacment));
            }
            else
            {
                // The other section fills its rectangle and strokes only the left, bottom and
                // right edges, leaving the top open.
                context.DrawPolygon(new[] { Bounds.TopLeft, Bounds.BottomLeft, Bounds.BottomRight, Bounds.TopRight },
                    Fill, Pen.Transparent);
                this.DrawPolyLine(context, Bounds.TopLeft, Bounds.BottomLeft, Bounds.BottomRight, Bounds.TopRight);
            }
        }
    }
}
