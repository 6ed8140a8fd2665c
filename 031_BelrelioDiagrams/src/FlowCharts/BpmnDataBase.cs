/*
 * Draws a BPMN data-object page with a folded top-right corner, plus an input or output arrow and
 * a collection marker. AbsoluteDisplacement, 40% of the smaller side, sets both the fold size and
 * the height of the band across the top into which the arrow is fitted.
 */
using Belrelio.Core;
using Belrelio.Drawing;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Diagrams.FlowCharts
{
    public abstract class BpmnDataBase : TextBlockBase
    {
        protected double AbsoluteDisplacement => Math.Min(Size.X, Size.Y) * 0.4;
        /// <summary>
        /// Page outline with the top-right corner cut off. For 50x70 the fold is 20, so the cut
        /// runs from (30, 0) to (50, 20).
        /// </summary>
        List<Vector2D> GetPointsBody()
        {
            List<Vector2D> points = new List<Vector2D>();
            points.Add(new Vector2D(0, 0));
            points.Add(new Vector2D(Size.X - AbsoluteDisplacement, 0));
            points.Add(new Vector2D(Size.X, AbsoluteDisplacement));
            points.Add(new Vector2D(Size.X, Size.Y));
            points.Add(new Vector2D(0, Size.Y));
            return points;
        }
        List<Vector2D> GetPointsCorner()
        {
            return new List<Vector2D>()
            {
                new Vector2D(Size.X - AbsoluteDisplacement,0),
                new Vector2D(Size.X,AbsoluteDisplacement),
                new Vector2D(Size.X - AbsoluteDisplacement,AbsoluteDisplacement)
            };
        }
        /// <summary>
        /// A 7-point arrow drawn in a 100x100 box is mapped by an affine transform onto the band
        /// left of the fold. The band is inset by an eighth of its width on each side and an eighth
        /// of its height from the top; for 50x70 the target is at (3.75, 2.5), sized 22.5 by 20.
        /// </summary>
        Vector2D[] GetArrowGeometry()
        {
            Vector2D[] points = new Vector2D[]
            {
                new Vector2D(0,35),
                new Vector2D(60,35),
                new Vector2D(60,0),
                new Vector2D(100,50),
                new Vector2D(60,100),
                new Vector2D(60,65),
                new Vector2D(0,65),
            };
            Rectangle2D source = new Rectangle2D(Vector2D.Empty, new Vector2D(100, 100));
            double actualW = Size.X - AbsoluteDisplacement;
            double actualH = AbsoluteDisplacement;
            double indent = actualW / 8;
            double actualM = actualH / 8;
            Rectangle2D target = new Rectangle2D(indent, actualM, actualW - 2 * indent, actualH);
            AffineTransform trans = AffineTransform.CreateByPoints(source.TopLeft, source.TopRight, source.BottomLeft,
                target.TopLeft, target.TopRight, target.BottomLeft);
            for (int i = 0; i < points.Length; i++)
                points[i] = trans.Apply(points[i]);
            return points;
        }

        protected void DrawShape(IDrawingContext context)
        {
            this.DrawPolygon(context, GetPointsBody());
            this.DrawPolygon(context, GetPointsCorner());
        }
        protected void DrawInput(IDrawingContext context)
        {
            this.DrawPolygon(context, GetArrowGeometry());
        }
        /// <summary>
        /// Same arrow as DrawInput, but filled with Stroke.
        /// </summary>
        protected void DrawOutput(IDrawingContext context)
        {
            this.DrawPolygon(context, GetArrowGeometry(), Stroke);
        }
        /// <summary>
        /// Three bars starting at a third of the width, each a fifteenth of the width wide with
        /// equal gaps. For width 60 they sit at x 20, 28 and 36 and end at 40, two thirds across.
        /// Vertically they span 75% to 98% of the height.
        /// </summary>
        protected void DrawCollection(IDrawingContext context)
        {
            Rectangle2D rect = new Rectangle2D(Size.X / 3, 0.75 * Size.Y, (Size.X / 3) / 5, (0.23) * Size.Y);
            for (int i = 0;i<3;i++)
            {
                this.DrawRectangle(context, rect.Location, rect.Size, Stroke);
                rect.Location += new Vector2D(rect.Width * 2, 0);
            }
        }
    }
}
