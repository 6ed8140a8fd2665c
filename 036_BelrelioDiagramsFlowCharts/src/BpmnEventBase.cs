/*
 * Draws BPMN event shapes as a circle with an optional symbol inside it. DrawContent delegates to
 * DrawCompleteEvent, which chooses the symbol fill, then calls the subclass's DrawCircle for the
 * border and DrawImage for the symbol. The protected DrawCircle* and Draw* symbol helpers are the
 * building blocks subclasses choose from. They place every point relative to the centre Size/2
 * using R, Clearance and InnerR, so the symbols scale with the shape.
 */
using System;
using System.Linq;
using Belrelio.Diagrams.Models;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Фигура "Событие".
    /// </summary>
    public abstract class BpmnEventBase : SquareTextBlockBase
    {
        /// <summary>
        /// When true, the symbol is filled with Stroke instead of Fill, and DrawMessage draws a
        /// band in place of the two flap lines.
        /// </summary>
        protected abstract bool IsInvert { get; }

        protected abstract void DrawCircle(IDrawingContext context);

        protected abstract void DrawImage(IDrawingContext context, FillPattern imageFill);

        protected double R => Radius;

        /// <summary>
        /// Radius available for symbols: R minus the border gap, shrunk to 70%; for R = 30,
        /// Clearance is 3 and InnerR is 18.9.
        /// </summary>
        protected double InnerR
        {
            get { return (R - Clearance)*0.7; }
        }

        /// <summary>
        /// Gap between the outer and inner border rings, 10% of R but never under 3, so any R below
        /// 30 gets the floor of 3.
        /// </summary>
        protected double Clearance
        {
            get { return Math.Max(3, R*0.1); }
        }

        /// <summary>
        /// Polar point around the centre with the angle in degrees, where a radius of -1 stands for
        /// InnerR; at -90 degrees the point is (centre.X, centre.Y - radius).
        /// </summary>
        protected Vector2D GetPoint(double angle, double radius = -1)
        {
            angle = GeometryUtilities.ConvertToRadians(angle);
            if (radius == -1)
                radius = InnerR;
            return
                new Vector2D(
                    Size.X/2 + radius*Math.Cos(angle),
                    Size.Y/2 + radius*Math.Sin(angle));
        }

        /// <summary>
        /// Maps fractions of the circle's bounding square to points: 0 and 1 become centre minus
        /// and plus R, and 0.5 the centre; (0.15, 0.8) lands at centre + (-0.7R, 0.6R).
        /// </summary>
        private Vector2D GetPointXy(double scaleX, double scaleY)
        {
            scaleX = (scaleX - 0.5)*2;
            scaleY = (scaleY - 0.5)*2;
            return
                new Vector2D(
                    Size.X/2 + scaleX*R,
                    Size.Y/2 + scaleY*R);
        }

        /// <summary>
        /// count points evenly spaced on InnerR, starting at -90 degrees; 360/count is integer
        /// division, which is exact for the counts 3 and 5 used below.
        /// </summary>
        private Vector2D[] GetPointArray(int count)
        {
            var result = new Vector2D[count];
            for (var i = 0; i < count; i++)
            {
                result[i] = GetPoint(360/count*i - 90, -1);
            }
            return result;
        }

        /// <summary>
        /// Draws no symbol, leaving only the circle.
        /// </summary>
        protected void DrawPlain(IDrawingContext context, FillPattern imageFill)
        {
            // NOTHING TO DO
        }

        /// <summary>
        /// Rectangle whose corners lie on InnerR at -50, 50, 130 and 230 degrees, with four lines
        /// across it.
        /// </summary>
        protected void DrawConditional(IDrawingContext context, FillPattern imageFill)
        {
            var points = new[]
            {
                GetPoint(-50, -1),
                GetPoint(50, -1),
                GetPoint(130, -1),
                GetPoint(230, -1)
            };
            this.DrawPolygon(context, points, imageFill);

            // The lines run parallel to the edge from points[0] to points[3], trimmed by 5% at
            // each end, and sit at these fractions along the edge from points[0] to points[1].
            var ps = new[]{0.1, 0.3, 0.6, 0.85};
            var up = points[0] + (points[3] - points[0])*0.05;
            var down = points[3] + (points[0] - points[3])*0.05;
            var width = points[1] - points[0];
            foreach (var p in ps)
            {
                this.DrawLine(context, up + width*p, down + width*p);
            }
        }

        protected void DrawError(IDrawingContext context, FillPattern imageFill)
        {
            // Zigzag bolt on the GetPointXy grid; its points reach 0.7R from the centre on an
            // axis, so it can extend past InnerR toward R.
            var points = new[]
            {
                GetPointXy(0.15, 0.8),
                GetPointXy(0.40, 0.3),
                GetPointXy(0.60, 0.6),
                GetPointXy(0.85, 0.2),
                GetPointXy(0.60, 0.75),
                GetPointXy(0.40, 0.5)
            };
            this.DrawPolygon(context, points, imageFill);
        }

        protected void DrawMessage(IDrawingContext context, FillPattern imageFill)
        {
            // Envelope: a rectangle with corners on InnerR at -30, 30, 150 and 210 degrees, so it
            // is wider than tall (cos 30 ≈ 0.87 against sin 30 = 0.5).
            var points = new []
            {
                GetPoint(-30, -1),
                GetPoint(30, -1),
                GetPoint(150, -1),
                GetPoint(210, -1),
            };

            var geometry = new DrawingGeometryGroup(DrawingFillRule.NonZero)
            {
                DrawingPathGeometry.CreatePolygonPath(points)
            };

            // Inverted: adds a V-shaped band from corners points[0] and points[3] to the centre,
            // max(3, 10% of Size.Y) thick (4 for a height of 40), in the same NonZero group.
            if (IsInvert)
            {
                var mid = Size/2;
                var width = new Vector2D(0, Math.Max(3, Size.Y*0.1));
                var point1 = points[0];
                var point2 = points[3];
                var points2 = new[]
                {
                    point1,
                    point1 + width,
                    mid + width,
                    point2 + width,
                    point2,
                    mid
                };
                geometry.FillRule = DrawingFillRule.NonZero;
                geometry.Add(DrawingPathGeometry.CreatePolygonPath(points2));
            }
            else
            {
                // Plain: adds two lines from the centre to the same two corners to draw the flap,
                // and the group switches to EvenOdd after they are added.
                var mid = Size/2;
                var inner = new DrawingGeometryGroup(DrawingFillRule.NonZero)
                {
                    new DrawingLineGeometry {StartPoint = mid, EndPoint = points[0]},
                    new DrawingLineGeometry {StartPoint = mid, EndPoint = points[3]},
                };
                geometry.Add(inner);
                geometry.FillRule = DrawingFillRule.EvenOdd;
            }
            this.DrawGeometry(context, geometry, imageFill);
        }

        protected void DrawMultiple(IDrawingContext context, FillPattern imageFill)
        {
            // Pentagon with its first vertex at -90 degrees and one every 72 degrees.
            var points = GetPointArray(5);
            this.DrawPolygon(context, points, imageFill);
        }

        protected void DrawSignal(IDrawingContext context, FillPattern imageFill)
        {
            // Triangle with a vertex every 120 degrees starting at -90.
            var points = GetPointArray(3);
            this.DrawPolygon(context, points, imageFill);
        }

        protected void DrawTimer(IDrawingContext context, FillPattern imageFill)
        {
            // Clock face: r1 is the dial, r2 the inner end of the ticks, r3 and r4 the two hand
            // lengths; only the dial ellipse takes imageFill, while ticks and hands are plain
            // lines.
            var r1 = (R - Clearance)*0.8;
            var r2 = (R - Clearance)*0.7;
            var r3 = (R - Clearance)*0.7;
            var r4 = (R - Clearance)*0.5;
            var mid = Size/2;
            this.DrawEllipse(context, new Vector2D(mid.X - r1, mid.Y - r1), new Vector2D(2*r1, 2*r1), imageFill);
            // Twelve ticks, one every 30 degrees, each from the dial edge inward to r2.
            for (var a = 0; a < 12; a++)
            {
                this.DrawLine(context, GetPoint(a*30, r1), GetPoint(a*30, r2));
            }

            // Hands point at -80 and 0 degrees.
            this.DrawLine(context, mid, GetPoint(-80, r3));
            this.DrawLine(context, mid, GetPoint(0, r4));
        }

        protected void DrawCancel(IDrawingContext context, FillPattern imageFill)
        {
            // Twelve-point X: four inner corners at 20% of InnerR on the axes and four arm tips on
            // InnerR at the diagonals, each tip 14 degrees wide (plus and minus gap).
            var r1 = InnerR;
            var r2 = InnerR*0.2;
            const double gap = 7;
            var points = new[]
            {
                GetPoint(0, r2),
                GetPoint(45 - gap, r1),
                GetPoint(45 + gap, r1),

                GetPoint(90, r2),
                GetPoint(135 - gap, r1),
                GetPoint(135 + gap, r1),

                GetPoint(180, r2),
                GetPoint(225 - gap, r1),
                GetPoint(225 + gap, r1),

                GetPoint(270, r2),
                GetPoint(315 - gap, r1),
                GetPoint(315 + gap, r1),
            };
            this.DrawPolygon(context, points, imageFill);
        }

        protected void DrawCompensation(IDrawingContext context, FillPattern imageFill)
        {
            // Two triangles pointing toward smaller X, drawn as one polygon that returns to p1
            // between them.
            var p1 = Size/2;
            // deltaX and deltaY are both InnerR × cos 30 ≈ 0.866·InnerR, and p1 moves left by
            // InnerR - deltaX; for InnerR 20 the deltas are about 17.32 and the shift about 2.68.
            var deltaX = InnerR*Math.Cos(30.0/180*Math.PI);
            var deltaY = InnerR*Math.Cos(30.0/180*Math.PI);
            p1 = new Vector2D(p1.X - (InnerR - deltaX), p1.Y);
            var points = new[]
            {
                p1,
                p1 + new Vector2D(deltaX, deltaY),
                p1 + new Vector2D(deltaX, -deltaY),
                p1,
                p1 + new Vector2D(0, deltaY),
                p1 + new Vector2D(-deltaX, 0),
                p1 + new Vector2D(0, -deltaY),
                p1,
            };
            this.DrawPolygon(context, points, imageFill);
        }

        protected void DrawLink(IDrawingContext context, FillPattern imageFill)
        {
            // Arrow pointing to 0 degrees: a shaft between the Y values of the 210 and 150 degree
            // points runs to the vertical through the centre, since p3 and p4 share the centre's
            // X, and then the head p3, p5, p4 follows.
            var p1 = GetPoint(180 + 30, -1);
            var p2 = GetPoint(180 - 30, -1);
            var p3 = GetPoint(180 + 90, -1);
            var p4 = GetPoint(90, -1);
            var p5 = GetPoint(0, -1);
            var points = new[]
            {
                p1,
                new Vector2D(p3.X, p1.Y),
                p3,
                p5,
                p4,
                new Vector2D(p4.X, p2.Y), 
                p2,
            };
            this.DrawPolygon(context, points, imageFill);
        }

        protected void DrawTerminate(IDrawingContext context, FillPattern imageFill)
        {
            // Filled disc of radius InnerR centred in the shape.
            var mid = Size/2;
            var rect = new Vector2D(InnerR, InnerR)*2;
            this.DrawEllipse(context, mid - rect/2, rect, imageFill);
        }

        protected void DrawEscalation(IDrawingContext context, FillPattern imageFill)
        {
            // Chevron: the tip is at the 270-degree point, the wings at 135 and 45 degrees and the
            // notch at the centre.
            var points = new[]
            {
                GetPoint(180 + 90, -1),
                GetPoint(90 + 45, -1),
                Size/2,
                GetPoint(90 - 45, -1),
            };
            this.DrawPolygon(context, points, imageFill);
        }

        protected void DrawParallelMultiple(IDrawingContext context, FillPattern imageFill)
        {
            // Plus sign: each pair of points 15 degrees either side of an axis ends one arm, and
            // each corner between arms takes X from one arm and Y from the neighbouring one.
            var p1 = GetPoint(0 - 15, -1);
            var p2 = GetPoint(0 + 15, -1);
            var p3 = GetPoint(90 - 15, -1);
            var p4 = GetPoint(90 + 15, -1);
            var p5 = GetPoint(180 - 15, -1);
            var p6 = GetPoint(180 + 15, -1);
            var p7 = GetPoint(270 - 15, -1);
            var p8 = GetPoint(270 + 15, -1);
            var points = new[]
            {
                p1, p2,
                new Vector2D(p3.X, p2.Y), p3, p4, new Vector2D(p4.X, p5.Y), p5, p6, new Vector2D(p7.X, p6.Y), p7, p8,
                new Vector2D(p8.X, p1.Y)
            };
            this.DrawPolygon(context, points, imageFill);
        }

        protected void DrawCircleLine(IDrawingContext context)
        {
            // Single ring of radius R, touching the sides of a square shape.
            var mid = Size/2;
            this.DrawEllipse(context, mid - new Vector2D(R, R), new Vector2D(R, R)*2);
        }

        protected void DrawCircleDot(IDrawingContext context)
        {
            var mid = Size/2;
            // Dotted ring of radius R, filled with Fill.
            context.DrawEllipse(mid - new Vector2D(R, R), new Vector2D(R, R)*2, Fill, new Pen(Stroke, StrokeWidth, LinePattern.Dot));
        }

        protected void DrawCircleDoubleLine(IDrawingContext context)
        {
            // Two rings, of radius R and R - Clearance.
            var mid = Size/2;
            var r1 = R;
            var r2 = R - Clearance;
            this.DrawEllipse(context, mid - new Vector2D(r1, r1), new Vector2D(r1, r1)*2);
            this.DrawEllipse(context, mid - new Vector2D(r2, r2), new Vector2D(r2, r2)*2);
        }

        protected void DrawCircleDoubleDot(IDrawingContext context)
        {
            var mid = Size/2;
            var r1 = R;
            var r2 = R - Clearance;
            // Both rings are dotted, and the inner one is filled with Fill over the outer.
            context.DrawEllipse(mid - new Vector2D(r1, r1), new Vector2D(r1, r1)*2, Fill, new Pen(Stroke, StrokeWidth, LinePattern.Dot));
            context.DrawEllipse(mid - new Vector2D(r2, r2), new Vector2D(r2, r2)*2, Fill, new Pen(Stroke, StrokeWidth, LinePattern.Dot));
        }

        protected void DrawCircleSolid(IDrawingContext context)
        {
            var mid = Size/2;
            var r1 = R;
            var r2 = R - Clearance;
            // The outer disc is filled with Stroke, then the inner circle of radius R - Clearance
            // is drawn over it.
            context.DrawEllipse(mid - new Vector2D(r1, r1), new Vector2D(r1, r1)*2, Stroke, this.GetPen());
            this.DrawEllipse(context, mid - new Vector2D(r2, r2), new Vector2D(r2, r2)*2);
        }

        protected override void DrawContent(IDrawingContext context)
        {
            DrawCompleteEvent(context);
        }

        /// <summary>
        /// Нарисовать только интересующие графические примитивы.
        /// </summary>
        /// <param name="context"> Контекст отрисовки. </param>
        public void DrawCompleteEvent(IDrawingContext context)
        {
            // Inverted events fill the symbol with Stroke so it appears solid; otherwise the
            // symbol uses Fill.
            var imageFill = Fill;
            if (IsInvert)
                imageFill = Stroke;
            // The circle is drawn first so the symbol is painted on top of it.
            DrawCircle(context);
            DrawImage(context, imageFill);
        }
    }
}
