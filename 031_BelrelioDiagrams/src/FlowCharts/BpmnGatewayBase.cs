/*
 * Draws BPMN gateway diamonds and the symbols placed inside them. DrawContent draws the diamond
 * first, then the symbol the derived class picks through DrawImage. R is the radius of a circle
 * fitting inside the diamond, and every symbol sizes itself from R, InnerR and Clearance. Several
 * symbols are built from shared pieces such as the plus outline and the X star.
 */
using System;
using System.Linq;
using Belrelio;
using Belrelio.Drawing;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    public abstract class BpmnGatewayBase : SquareTextBlockBase
    {
        protected abstract void DrawImage(IDrawingContext context);

        /// <summary>
        /// A diamond of half-diagonal h has an inscribed circle of radius h / sqrt 2, and 0.8 of
        /// that keeps symbols off the border. For a 100 by 100 shape, R is about 28.3, InnerR 25.5
        /// and Clearance 2.8.
        /// </summary>
        protected double R => Math.Min(Size.X, Size.Y) / 2 / Math.Sqrt(2) * 0.8;
        protected double InnerR => R * 0.9;

        protected double Clearance => Math.Max(2, R * 0.1);

        protected Vector2D GetPoint(double angle, double radius = -1)
        {
            angle = GeometryUtilities.ConvertToRadians(angle);
            if (radius == -1)
                radius = InnerR;
            return new Vector2D(Size.X / 2 + radius * Math.Cos(angle), Size.Y / 2 + radius * Math.Sin(angle));
        }


        private Vector2D[] GetPointArray(int count)
        {
            var res = new Vector2D[count];
            for (int i = 0; i < count; i++)
            {
                // Same regular-polygon scheme as on events, but on 0.8 InnerR; 360 / count is
                // integer division.
                res[i] = GetPoint(360 / count * i - 90, InnerR * 0.8);
            }
            return res;
        }

        protected void DrawBorder(IDrawingContext context)
        {
            // Vertices sit at the edge midpoints of a square of half-side r centred on the shape,
            // so a non-square shape still gets a square diamond.
            var x1 = Size.X / 2;
            var y1 = Size.Y / 2;
            var r = Math.Min(x1, y1);
            var pathData = new Vector2D[]
            {
                new Vector2D(x1 - r, y1),
                new Vector2D(x1, y1 - r),
                new Vector2D(x1 + r, y1),
                new Vector2D(x1, y1 + r)
            };
            this.DrawPolygon(context, pathData);
        }

        protected override void DrawContent(IDrawingContext context)
        {
            DrawBorder(context);
            DrawImage(context);
        }

        protected void DrawDataBasedExclusive(IDrawingContext context)
        {
        }

        /// <summary>
        /// Twelve points make an X whose arms lie angle degrees either side of the vertical axis,
        /// each 14 degrees wide, filled with Stroke. An angle of 30 puts the arms at 60, 120, 240
        /// and 300 degrees; 45 puts them on the diagonals.
        /// </summary>
        protected void DrawDataBasedExclusive2(IDrawingContext context, double angle = 30)
        {
            var radius1 = InnerR;
            var radius2 = InnerR * 0.2;
            double a = 7;
            Vector2D[] points = new Vector2D[]
            {
                GetPoint(0, radius2),
                GetPoint(90 - angle - a, radius1),
                GetPoint(90 - angle + a, radius1),
                GetPoint(90, radius2),
                GetPoint(90 + angle - a, radius1),
                GetPoint(90 + angle + a, radius1),
                GetPoint(180, radius2),
                GetPoint(270 - angle - a, radius1),
                GetPoint(270 - angle + a, radius1),
                GetPoint(270, radius2),
                GetPoint(270 + angle - a, radius1),
                GetPoint(270 + angle + a, radius1),
            };
            this.DrawPolygon(context, points, Stroke);
        }

        protected void DrawEventBasedExclusive(IDrawingContext context)
        {
            var center = Size / 2;
            var size = new Vector2D(R, R);
            var radius2 = R - Clearance;
            var size2 = new Vector2D(radius2, radius2);
            this.DrawEllipse(context, center - size, size * 2);
            this.DrawEllipse(context, center - size2, size2 * 2);
            this.DrawPolygon(context, GetPointArray(5));
        }

        private Vector2D[] GetParallelGeometry()
        {
            // Plus outline whose arms are 2 * width wide and reach width + heigth = R from the
            // centre; with R 28.3, the half-width is about 5.7.
            var width = R * 0.2;
            var heigth = R - width;
            var center = Size / 2;
            double x = center.X;
            double y = center.Y;
            var path = new Vector2D[]
            {
                new Vector2D( x - width, y-width-heigth ),
                new Vector2D( x + width, y-width-heigth ),
                new Vector2D( x + width, y-width ),
                new Vector2D( x + width + heigth, y-width ),
                new Vector2D( x + width + heigth, y+width ),
                new Vector2D( x + width, y+width ),
                new Vector2D( x + width, y+width+heigth ),
                new Vector2D( x - width, y+width+heigth ),
                new Vector2D( x - width, y+width ),
                new Vector2D( x - width - heigth, y+width ),
                new Vector2D( x - width - heigth, y-width ),
                new Vector2D( x - width, y-width ),
            };
            return path;
        }

        protected void DrawParallel(IDrawingContext context)
        {
            // Filled with Stroke, while DrawParallelEventBased2 uses the same outline with the
            // default fill.
            this.DrawPolygon(context, GetParallelGeometry(), Stroke);
        }

        protected void DrawInclusive(IDrawingContext context)
        {
            var center = Size / 2;
            var size = new Vector2D(R, R);
            var radius2 = R - Clearance;
            var size2 = new Vector2D(radius2, radius2);
            // The outer circle filled with Stroke and the inner one drawn over it give a ring
            // Clearance wide.
            this.DrawEllipse(context, center - size, size * 2, Stroke);
            this.DrawEllipse(context, center - size2, size2 * 2);
        }

        protected void DrawComplex(IDrawingContext context)
        {
            // Draws the plus first, then the X at 45 degrees over it, giving an eight-armed star.
            DrawParallel(context);
            DrawDataBasedExclusive2(context, 45);
        }

        protected void DrawExclusiveEventBased2(IDrawingContext context)
        {
            var center = Size / 2;
            var size = new Vector2D(R, R);
            this.DrawEllipse(context, center - size, size * 2);
            this.DrawPolygon(context, GetPointArray(5));
        }

        protected void DrawParallelEventBased2(IDrawingContext context)
        {
            this.DrawPolygon(context, GetParallelGeometry());
        }
    }
}
