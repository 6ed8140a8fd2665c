/*
 * Supplies the geometry and drawing routines shared by round BPMN event symbols: circle outlines
 * in several styles, and pictograms such as an envelope, timer, cross and arrows. All measures
 * derive from Radius: Clearance is the gap for double rings, and InnerR is the radius of the
 * circle the pictograms are built on. Derived classes choose one circle routine and one pictogram
 * routine through DrawCircle and DrawImage, and decide IsInvert. DrawCompleteEvent draws the
 * circle first and the pictogram on top.
 */
using System;
using System.Linq;
using Belrelio;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    public abstract class BpmnEventBase : SquareTextBlockBase
    {
        protected double R => Radius;

        /// <summary>
        /// With R 20, Clearance is max(3, 2) = 3 and InnerR is (20 - 3) * 0.7 = 11.9, so pictograms
        /// stay inside the inner ring.
        /// </summary>
        protected double InnerR => (R - Clearance) * 0.7;

        /// <summary>
        /// Never below 3 units, so small symbols keep a visible gap; above R 30 it grows as a tenth
        /// of R.
        /// </summary>
        protected double Clearance => Math.Max(3, R * 0.1);

        /// <summary>
        /// Converts degrees to a point around the shape centre: angle 0 lies along +X and 90 along
        /// +Y. Passing -1 as radius means InnerR, so a radius of exactly -1 cannot be requested.
        /// </summary>
        protected Vector2D GetPoint(double angle, double radius = -1)
        {
            angle = GeometryUtilities.ConvertToRadians(angle);
            if (radius == -1)
                radius = InnerR;
            return new Vector2D(Size.X / 2 + radius * Math.Cos(angle), Size.Y / 2 + radius * Math.Sin(angle));
        }

        /// <summary>
        /// Maps fractions of a 2R-wide square centred on the shape to coordinates: 0.5 is the
        /// centre and 0 and 1 are the edges, so 0.15 gives centre.X - 0.7R.
        /// </summary>
        private Vector2D GetPointXY(double scaleX, double scaleY)
        {
            scaleX = (scaleX - 0.5) * 2;
            scaleY = (scaleY - 0.5) * 2;
            return new Vector2D(Size.X / 2 + scaleX * R, Size.Y / 2 + scaleY * R);
        }

        /// <summary>
        /// Builds a regular polygon on InnerR starting at -90 degrees. 360 / count is integer
        /// division; count 5 gives steps of 72 and vertices at -90, -18, 54, 126 and 198.
        /// </summary>
        private Vector2D[] GetPointArray(int count)
        {
            var res = new Vector2D[count];
            for (int i = 0; i < count; i++)
            {
                res[i] = GetPoint(360 / count * i - 90, -1);
            }
            return res;
        }

        protected void DrawPlain(IDrawingContext context, FillPattern imageFill)
        {
        }

        protected void DrawConditional(IDrawingContext context, FillPattern imageFill)
        {
            // Points at -50, 50, 130 and 230 degrees form a rectangle taller than wide, since sin
            // 50 exceeds cos 50.
            var points = new Vector2D[]
            {
                GetPoint(0 - 100*0.5, -1),
                GetPoint(0 + 100*0.5, -1),
                GetPoint(180 - 100*0.5, -1),
                GetPoint(180 + 100*0.5, -1),
            };
            this.DrawPolygon(context, points, imageFill);
            var scales = new double[] { 0.1, 0.3, 0.6, 0.85 };
            // p1 and p2 sit on the edge from points[0] to points[3], each inset 5% from its end. d
            // spans the rectangle's height, so each scale shifts that edge across it, giving four
            // parallel lines at 10%, 30%, 60% and 85%.
            var p1 = points[0] + (points[3] - points[0]) * 0.05;
            var p2 = points[3] + (points[0] - points[3]) * 0.05;
            var d = points[1] - points[0];
            foreach (var scale in scales)
            {
                this.DrawLine(context, p1 + d * scale, p2 + d * scale);
            }
        }

        protected void DrawError(IDrawingContext context, FillPattern imageFill)
        {
            // Six points on the fractional grid trace a zigzag bolt from (0.15, 0.8) to (0.85,
            // 0.2) and back.
            var points = new Vector2D[]
            {
                GetPointXY(0.15, 0.8),
                GetPointXY(0.4, 0.3),
                GetPointXY(0.6, 0.6),
                GetPointXY(0.85, 0.2),
                GetPointXY(0.6, 0.75),
                GetPointXY(0.4, 0.5),
            };
            this.DrawPolygon(context, points, imageFill);
        }

        protected void DrawMessage(IDrawingContext context, FillPattern imageFill)
        {
            // Corners at 30 degrees either side of 0 and 180 give an envelope rectangle about 1.73
            // InnerR wide by 1 InnerR tall.
            var points = new Vector2D[]
            {
                GetPoint(0 - 60*0.5, -1),
                GetPoint(0 + 60*0.5, -1),
                GetPoint(180 - 60*0.5, -1),
                GetPoint(180 + 60*0.5, -1),
            };
            var center = this.Size / 2;
            var gr = new DrawingGeometryGroup(DrawingFillRule.NonZeroWinding);
            gr.Add(DrawingPathGeometry.CreatePolygonPath(points));
            // When inverted, a V-shaped band of thickness d runs from corner points[0] through the
            // centre to points[3] and is added under the non-zero rule. Otherwise, two lines from
            // the centre to those corners draw the flap, and the group switches to even-odd.
            if (IsInvert)
            {
                var d = new Vector2D(0, Math.Max(3, Size.Y * 0.1));
                var p0 = points[0];
                var p2 = points[3];
                Vector2D[] invertArr = new Vector2D[]
                {
                    p0, p0 + d, center + d, p2 + d, p2, center
                };
                gr.FillRule = DrawingFillRule.NonZeroWinding;
                gr.Add(DrawingPathGeometry.CreatePolygonPath(invertArr));
            }
            else
            {
                var subGr = new DrawingGeometryGroup(DrawingFillRule.NonZeroWinding);
                subGr.Add(new DrawingLineGeometry() { StartPoint = center, EndPoint = points[0] });
                subGr.Add(new DrawingLineGeometry() { StartPoint = center, EndPoint = points[3] });
                gr.Add(subGr);
                gr.FillRule = DrawingFillRule.EvenOdd;
            }
            this.DrawGeometry(context, gr, imageFill);
        }

        protected void DrawMultiple(IDrawingContext context, FillPattern imageFill)
        {
            this.DrawPolygon(context, GetPointArray(5), imageFill);
        }

        /// <summary>
        /// A triangle with one vertex at -90 degrees and the others 120 degrees apart.
        /// </summary>
        protected void DrawSignal(IDrawingContext context, FillPattern imageFill)
        {
            this.DrawPolygon(context, GetPointArray(3), imageFill);
        }

        protected void DrawTimer(IDrawingContext context, FillPattern imageFill)
        {
            // The clock face has radius limR1. Twelve ticks every 30 degrees run from limR1 in to
            // limR2. Two hands start at the centre: the longer at -80 degrees, the shorter at 0.
            var limR1 = (R - Clearance) * 0.8;
            var limR2 = (R - Clearance) * 0.7;
            var limHandR = (R - Clearance) * 0.7;
            var handR = (R - Clearance) * 0.5;

            var center = Size / 2;
            this.DrawEllipse(context, center - new Vector2D(limR1, limR1), 2 * new Vector2D(limR1, limR1), imageFill);
            for (int i = 0; i < 12; i++)
            {
                this.DrawLine(context, GetPoint(i * 30, limR1), GetPoint(i * 30, limR2));
            }
            this.DrawLine(context, center, GetPoint(-80, limHandR));
            this.DrawLine(context, center, GetPoint(0, handR));
        }

        protected void DrawCancel(IDrawingContext context, FillPattern imageFill)
        {
            // Twelve points alternate between a small radius on the axes and pairs 7 degrees
            // either side of each diagonal on InnerR, giving an X with four arms 14 degrees wide.
            var radius1 = InnerR;
            var radius2 = InnerR * 0.2;
            double a = 7;
            Vector2D[] points = new Vector2D[]
            {
                GetPoint(0, radius2),
                GetPoint(45-a, radius1),
                GetPoint(45+a, radius1),
                GetPoint(90, radius2),
                GetPoint(90+45-a, radius1),
                GetPoint(90+45+a, radius1),
                GetPoint(180, radius2),
                GetPoint(180+45-a, radius1),
                GetPoint(180+45+a, radius1),
                GetPoint(270, radius2),
                GetPoint(270+45-a, radius1),
                GetPoint(270+45+a, radius1),
            };
            this.DrawPolygon(context, points, imageFill);
        }

        protected void DrawCompensation(IDrawingContext context, FillPattern imageFill)
        {
            var center = Size / 2;
            // dx and dy are both InnerR * cos 30, and the centre moves toward -X by InnerR - dx.
            // With InnerR 10, dx is about 8.66, so the two triangles span from -10 to about +7.3
            // around the true centre.
            var dx = InnerR * Math.Cos(GeometryUtilities.ConvertToRadians(30));
            var dy = InnerR * Math.Cos(GeometryUtilities.ConvertToRadians(30));
            center = new Vector2D(center.X - (InnerR - dx), center.Y);
            // Both triangles form one closed point list that returns to the shifted centre between
            // them, so a single polygon call fills both.
            var points = new Vector2D[]
            {
                center,
                center + new Vector2D(dx, dy),
                center + new Vector2D(dx, -dy),
                center,
                center + new Vector2D(0, dy),
                center + new Vector2D(-dx, 0),
                center + new Vector2D(0, -dy),
                center
            };
            this.DrawPolygon(context, points, imageFill);
        }

        protected void DrawLink(IDrawingContext context, FillPattern imageFill)
        {
            // p3 and p4 lie on the vertical line through the centre, so corners (p3.X, p1.Y) and
            // (p4.X, p2.Y) bound a shaft of half-height 0.5 InnerR. The shaft runs from -0.87
            // InnerR to the centre and ends in a head whose tip is p5 at 0 degrees.
            var p1 = GetPoint(180 + 30, -1);
            var p2 = GetPoint(180 - 30, -1);
            var p3 = GetPoint(180 + 90, -1);
            var p4 = GetPoint(180 - 90, -1);
            var p5 = GetPoint(0, -1);
            var points = new Vector2D[]
            {
                p1,
                new Vector2D(p3.X, p1.Y),
                p3,
                p5,
                p4,
                new Vector2D(p4.X, p2.Y),
                p2
            };
            this.DrawPolygon(context, points, imageFill);
        }

        protected void DrawTerminate(IDrawingContext context, FillPattern imageFill)
        {
            Vector2D center = Size / 2;
            Vector2D size = new Vector2D(InnerR, InnerR) * 2;
            this.DrawEllipse(context, center - size / 2, size, imageFill);
        }

        protected void DrawEscalation(IDrawingContext context, FillPattern imageFill)
        {
            // A chevron with its tip at 270 degrees, wings at 135 and 45, and the notch at the
            // shape centre.
            var points = new Vector2D[]
            {
                GetPoint(90+180, -1),
                GetPoint(90+45, -1),
                Size / 2,
                GetPoint(90-45, -1)
            };
            this.DrawPolygon(context, points, imageFill);
        }

        protected void DrawParallelMultiple(IDrawingContext context, FillPattern imageFill)
        {
            // Each pair sits 15 degrees either side of an axis, and the extra corners take X from
            // one pair and Y from the next. This gives a plus sign whose arms are about 0.52
            // InnerR wide (2 * sin 15).
            var p1 = GetPoint(0 - 15, -1);
            var p2 = GetPoint(0 + 15, -1);
            var p3 = GetPoint(90 - 15, -1);
            var p4 = GetPoint(90 + 15, -1);
            var p5 = GetPoint(180 - 15, -1);
            var p6 = GetPoint(180 + 15, -1);
            var p7 = GetPoint(270 - 15, -1);
            var p8 = GetPoint(270 + 15, -1);
            var points = new Vector2D[]
            {
                p1,
                p2,
                new Vector2D(p3.X, p2.Y),
                p3,
                p4,
                new Vector2D(p4.X, p5.Y),
                p5,
                p6,
                new Vector2D(p7.X, p6.Y),
                p7,
                p8,
                new Vector2D(p8.X, p1.Y)
            };
            this.DrawPolygon(context, points, imageFill);
        }

        protected void DrawCircleLine(IDrawingContext context)
        {
            var center = Size / 2;
            this.DrawEllipse(context, center - new Vector2D(R, R), new Vector2D(R, R) * 2);
        }

        protected void DrawCircleDot(IDrawingContext context)
        {
            var center = Size / 2;
            // Draws straight on the context so it can pass a dotted pen; the shape's Fill is still
            // used inside.
            context.DrawEllipse(center - new Vector2D(R, R), new Vector2D(R, R) * 2, Fill, new Pen(Stroke, StrokeWidth, LinePattern.Dot));
        }

        protected void DrawCircleDoubleLine(IDrawingContext context)
        {
            var center = Size / 2;
            var radius2 = R - Clearance;
            this.DrawEllipse(context, center - new Vector2D(R, R), new Vector2D(R, R) * 2);
            this.DrawEllipse(context, center - new Vector2D(radius2, radius2), new Vector2D(radius2, radius2) * 2);
        }

        protected void DrawCircleDoubleDot(IDrawingContext context)
        {
            var center = Size / 2;
            var radius2 = R - Clearance;
            context.DrawEllipse(center - new Vector2D(R, R), new Vector2D(R, R) * 2, Fill, new Pen(Stroke, StrokeWidth, LinePattern.Dot));
            context.DrawEllipse(center - new Vector2D(radius2, radius2), new Vector2D(radius2, radius2) * 2, Fill, new Pen(Stroke, StrokeWidth, LinePattern.Dot));
        }

        protected void DrawCircleSolid(IDrawingContext context)
        {
            var center = Size / 2;
            var radius2 = R - Clearance;
            // The outer disc is filled with Stroke and the inner circle drawn over it, leaving a
            // solid ring Clearance wide.
            context.DrawEllipse(center - new Vector2D(R, R), new Vector2D(R, R) * 2, Stroke, this.GetPen());
            this.DrawEllipse(context, center - new Vector2D(radius2, radius2), new Vector2D(radius2, radius2) * 2);
        }

        protected abstract void DrawCircle(IDrawingContext context);
        protected abstract void DrawImage(IDrawingContext context, FillPattern imageFill);
        protected abstract bool IsInvert { get; }

        protected override void DrawContent(IDrawingContext context)
        {
            DrawCompleteEvent(context);
        }

        public void DrawCompleteEvent(IDrawingContext context)
        {
            // Inverted pictograms take the stroke colour so they appear solid; otherwise they use
            // the body fill.
            FillPattern imageFill = Fill;
            if (IsInvert)
                imageFill = Stroke;
            // The circle comes first so the pictogram paints over the circle's fill.
            DrawCircle(context);
            DrawImage(context, imageFill);
        }
    }
}
