/*
 * Draws the parts of BPMN activity shapes on a text block: rectangular borders, small markers
 * centred near the bottom edge, and task-type icons in the top-left corner of the text margins.
 * Every size is worked out from the element's current Size through the shared metrics
 * MaxImageSize, Displacement, Clearance and S, so the drawings scale with the element but stay
 * within fixed limits. The Draw methods are protected, so derived shapes choose which ones to
 * combine; they only draw and keep no state. When ShowEvent is true, the bounding box grows
 * downward by S/2, and the "event" port on that lower edge is listed by GetKnownPorts.
 */
using Belrelio.Core;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace Belrelio.Diagrams.FlowCharts
{
    public abstract class BpmnActivityBase : TextBlockBase
    {

        protected double MaxImageSize => 30;
        protected double Displacement => 5;
        /// <summary>
        /// Inset between the two borders of a double border: 5% of the smaller side, clamped to
        /// 3..7. A 100x60 shape gives 3, and a 200x160 shape gives 7.
        /// </summary>
        protected double Clearance => MathUtilities.Clamp(Math.Min(Size.X, Size.Y) * 0.05, 3, 7);
        /// <summary>
        /// Height unit for the event area below the shape: the smaller of a quarter of the width
        /// and half of the height, but at least 20. For 120x80 that is min(30, 40) = 30.
        /// </summary>
        protected double S => Math.Max(20, Math.Min(Size.X / 4, Size.Y / 2));
        
        /// <summary>
        /// Off by default and marked as changing the visuals. It controls both the enlarged
        /// bounding box and whether the event port is listed.
        /// </summary>
        [AutomatedProperty(DefaultValue = false, IsNotNull = true), UpdatesVisuals]
        public bool ShowEvent
        {
            get => (bool)GetValue(ShowEventPropertyKey); set => SetValue(ShowEventPropertyKey, value);
        }
        public static readonly AutomatedPropertyKey ShowEventPropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// With the event shown, the location and rotation stay the same but S/2 is added to the
        /// height. The box then reaches the event port at Size.Y + S/2; a 120x80 shape gains 15.
        /// </summary>
        public override Rectangle2D GetBoundingBox()
        {
            if (!ShowEvent)
                return base.GetBoundingBox();
            return new LogicalBounds(Location, Size + new Vector2D(0, S / 2), Rotation).GetBoundingBox();
        }

        /// <summary>
        /// Draws the standard rectangle inset by indent on every side. Indent is capped at half the
        /// smaller side, so the inset size never goes negative. Displacement is passed through as
        /// the extra rectangle parameter.
        /// </summary>
        protected void DrawOneRectangle(IDrawingContext context, double indent = 0)
        {
            double actualD = Displacement;
            indent = Math.Min(indent, Math.Min(Size.X, Size.Y) / 2);
            this.DrawRectangle(context, new Vector2D(indent, indent), Size - 2 * new Vector2D(indent, indent), actualD);
        }
        /// <summary>
        /// Draws the same inset rectangle, but filled with the given pattern and outlined with the
        /// element pen instead of the standard fill.
        /// </summary>
        protected void DrawOneRectangle(IDrawingContext context, FillPattern fill, double indent = 0)
        {
            double actualD = Displacement;
            indent = Math.Min(indent, Math.Min(Size.X, Size.Y) / 2);
            context.DrawRectangle(new Vector2D(indent, indent), Size - 2 * new Vector2D(indent, indent), actualD, fill, this.GetPen());
        }
        protected void DrawMarkerTask(IDrawingContext context)
        {
        }

        /// <summary>
        /// Three vertical bars above the bottom edge. Bar width is 5% of the smaller side capped at
        /// 7.5, height is four widths, and the gap is at least 3. For 120x80: width 4, height 16,
        /// gap 3, bars at x 51, 58 and 65, top at 80 - 4 - 16 = 60.
        /// </summary>
        protected void DrawMarkerMultipleInstances (IDrawingContext context)
        {
            double internalW = Math.Min(MaxImageSize / 4, Math.Min(Size.X, Size.Y) * 0.05);
            double internalH = internalW * 4;
            double internalM = Math.Max(3, internalW * 0.5);
            double actualM = internalW;
            // Subtracting 1.5 widths and one gap puts the middle bar's centre on Size.X / 2.
            double actualX = Size.X / 2 - 1.5 * internalW - internalM;
            double actualY = Size.Y - actualM - internalH;
            context.DrawRectangle(new Vector2D(actualX, actualY), new Vector2D(internalW, internalH), 0, Stroke, this.GetPen());
            context.DrawRectangle(new Vector2D(actualX + internalW + internalM, actualY), new Vector2D(internalW, internalH), 0, Stroke, this.GetPen());
            context.DrawRectangle(new Vector2D(actualX + internalW + internalM + internalW + internalM, actualY), new Vector2D(internalW, internalH), 0, Stroke, this.GetPen()); 
        }
        /// <summary>
        /// A square with a plus sign, centred at the bottom with a margin of a tenth of its side.
        /// The side is 20% of the smaller dimension, kept between 10 and MaxImageSize. For 120x80
        /// it is 16, placed at x 52 and y 62.4.
        /// </summary>
        protected void DrawMarkerCollapsedSubprocess(IDrawingContext context)
        {
            double internalImage = Math.Min(MaxImageSize, Math.Max(10, Math.Min(Size.X, Size.Y) * 0.2));
            double internalW = internalImage;
            double internalH = internalW;
            double actualMargin = internalH * 0.1;
            double actualX = Size.X / 2 - internalW / 2;
            double actualY = Size.Y - actualMargin - internalH;
            double pct = 0.2;
            this.DrawRectangle(context, new Vector2D(actualX, actualY), new Vector2D(internalW, internalH));
            // Both arms of the plus run from 20% to 80% of the square.
            this.DrawLine(context, new Vector2D(actualX + internalW * pct, actualY + internalH / 2),
                new Vector2D(actualX + internalW * (1 - pct), actualY + internalH / 2));
            this.DrawLine(context, new Vector2D(actualX + internalW / 2, actualY + internalH * pct),
                new Vector2D(actualX + internalW / 2, actualY + internalH * (1 - pct)));
        }
        /// <summary>
        /// Circular arrow in the same square slot as the collapsed sub-process marker, with a
        /// radius of half the square's side.
        /// </summary>
        protected void DrawMarkerLoop(IDrawingContext context)
        {
            double internalImage = Math.Min(MaxImageSize, Math.Max(10, Math.Min(Size.X, Size.Y) * 0.2));
            double internalW = internalImage;
            double internalH = internalW;
            double actualMargin = internalH * 0.1;
            double actualX = Size.X / 2 - internalW / 2;
            double actualY = Size.Y - actualMargin - internalH;
            double centerX = actualX + internalW / 2;
            double centerY = actualY + internalH / 2;
            double r = internalW / 2;
            double angle = 340;
            // 5pi/2 minus 340 degrees is 110 degrees. That puts the endpoint close to the arc's
            // start (centerX, centerY + r), about 0.34r to its left.
            double angleRad = GeometryUtilities.ConvertToRadians(angle);
            // The endpoint is at angle 5pi/2 - 340deg measured from the centre.
            double px = centerX + r * Math.Cos(5 * Math.PI / 2 - angleRad);
            double py = centerY + r * Math.Sin(5 * Math.PI / 2 - angleRad);
            // Length of the arrowhead strokes: a fifth of the square's side, at least 4.
            double s = Math.Max(4, internalW * 0.2);
            
            // The arc is flagged as large and counterclockwise, so it runs almost all the way
            // round from the start point and stops at (px, py), leaving a small gap.
            DrawingPathGeometry circleGeo = new DrawingPathGeometry(new Vector2D(centerX, centerY + r), false);
            circleGeo.AddArc(new Vector2D(r, r), 360 - angle, true, DrawingSweepDirection.Counterclockwise, new Vector2D(px, py));
            
            this.DrawGeometry(context, circleGeo);
            this.DrawLine(context, new Vector2D(px, py), new Vector2D(px, py - s));
            // The second arrowhead stroke points at 0.9*pi (162 degrees); the first goes straight
            // up by s.
            this.DrawLine(context, new Vector2D(px, py), new Vector2D(px + s * Math.Cos(Math.PI * 9 / 10), py + s * Math.Sin(Math.PI * 9 / 10)));
        }
        /// <summary>
        /// Tilde-like wave band in the same square slot. Nine points drive four quadratic Bezier
        /// segments. The first two run left to right shifted up by delta, and the last two return
        /// right to left shifted down by delta. Together they close a band 2*delta thick, filled
        /// with Stroke.
        /// </summary>
        protected void DrawMarkerAdHocSubprocess(IDrawingContext context)
        {
            double internalImage = Math.Min(MaxImageSize, Math.Max(10, Math.Min(Size.X, Size.Y) * 0.2));
            double internalW = internalImage;
            double internalH = internalW;
            double actualMargin = internalH * 0.1;
            double actualX = Size.X / 2 - internalW / 2;
            double actualY = Size.Y - actualMargin - internalH;
            double curveY = internalH * 0.2;
            double centerY = actualY + internalH / 2;
            // For a 16-unit square, the wave amplitude curveY is 3.2 and delta is 0.96.
            double delta = curveY * 0.3;
            Vector2D[] points = new Vector2D[]
            {
                new Vector2D(actualX + internalW * 0, centerY),
                new Vector2D(actualX + internalW * 0.25, centerY - curveY - delta),
                new Vector2D(actualX + internalW * 0.5, centerY - delta),
                new Vector2D(actualX + internalW * 0.75, centerY + curveY - delta),
                new Vector2D(actualX + internalW * 1, centerY),
                new Vector2D(actualX + internalW * 0.75, centerY + curveY + delta),
                new Vector2D(actualX + internalW * 0.5, centerY + delta),
                new Vector2D(actualX + internalW * 0.25, centerY - curveY + delta),
                new Vector2D(actualX + internalW * 0, centerY)
            };
            DrawingPathGeometry geo = new DrawingPathGeometry(points[0]);
            geo.AddQuadraticBezier(points[1], points[2]);
            geo.AddQuadraticBezier(points[3], points[4]);
            geo.AddQuadraticBezier(points[5], points[6]);
            geo.AddQuadraticBezier(points[7], points[8]);
            this.DrawGeometry(context, geo, this.Stroke);
        }
        /// <summary>
        /// Three horizontal bars stacked above the bottom edge, each four widths long and one width
        /// tall, with gaps of at least 2. For 120x80: width 4, length 16, gap 2, left edge at x 52,
        /// tops at 60, 66 and 72; the last bar ends 4 above the bottom.
        /// </summary>
        protected void DrawMarkerSequental(IDrawingContext context)
        {
            double internalW = Math.Min(MaxImageSize / 4, Math.Min(Size.X, Size.Y) * 0.05);
            double internalH = internalW * 4;
            double internalM = Math.Max(2, internalW * 0.5);
            double actualM = internalW;
            double actualX = Size.X / 2 - internalH / 2;
            double actualY = Size.Y - actualM - 3 * internalW - 2 * internalM;
            context.DrawRectangle(new Vector2D(actualX, actualY), new Vector2D(internalH, internalW), 0, Stroke, this.GetPen());
            context.DrawRectangle(new Vector2D(actualX, actualY + internalW + internalM), new Vector2D(internalH, internalW), 0, Stroke, this.GetPen());
            context.DrawRectangle(new Vector2D(actualX, actualY + internalW + internalM + internalW + internalM), new Vector2D(internalH, internalW), 0, Stroke, this.GetPen());
        }
        /// <summary>
        /// Two left-pointing triangles side by side. Each is 2.5 times the other markers' bar width
        /// wide and twice that tall. For 120x80 the triangles are 10 wide and 20 tall at x 50 and
        /// 60, with their top at 80 - 5 - 20 = 55, so the pair is centred on Size.X / 2.
        /// </summary>
        protected void DrawMarkerCompensation(IDrawingContext context)
        {
            double internalW = Math.Min(MaxImageSize / 4, Math.Min(Size.X, Size.Y) * 0.05) * 2.5;
            double internalH = internalW * 2;
            double actualM = internalW / 2;
            double actualX = Size.X / 2 - internalW;
            double actualY = Size.Y - actualM - internalH;
            
            this.DrawPolygon(context, new[]
            {
                new Vector2D(actualX,actualY+internalH/2),
                new Vector2D(actualX+internalW,actualY),
                new Vector2D(actualX+internalW,actualY+internalH)
            });
            this.DrawPolygon(context, new[]
            {
                new Vector2D(internalW+actualX, actualY + internalH/2),
                new Vector2D(internalW+actualX+internalW,actualY),
                new Vector2D(internalW+actualX+internalW,actualY+internalH)
            });
        }
        protected void DrawBorderTask(IDrawingContext context)
        {
            DrawOneRectangle(context);
        }
        /// <summary>
        /// Double border: the outer rectangle plus a second one inset by Clearance.
        /// </summary>
        protected void DrawBorderTransaction(IDrawingContext context)
        {
            DrawOneRectangle(context);
            DrawOneRectangle(context, Clearance);
        }
        /// <summary>
        /// A single full-size rectangle filled with Fill and outlined by a round-capped dotted pen
        /// in the element's stroke colour and width.
        /// </summary>
        protected void DrawBorderEventSubProcess(IDrawingContext context)
        {
            context.DrawRectangle(Vector2D.Empty, Size, Displacement, Fill, new Pen(Stroke, StrokeWidth, LinePattern.Dot, 0, StrokeCap.Round, StrokeJoin.Round));
        }
        /// <summary>
        /// The outer rectangle is filled with Stroke, then the inner one, inset by Clearance, is
        /// drawn over it with the standard fill. This leaves a thick band of stroke colour between
        /// them.
        /// </summary>
        protected void DrawBorderCallActivity(IDrawingContext context)
        {
            DrawOneRectangle(context, Stroke);
            DrawOneRectangle(context, Clearance);
        }

        /// <summary>
        /// Slot for task-type icons at the top-left text margin. Its width is half the smaller side
        /// capped at MaxImageSize, and its height is 70% of the width; 120x80 gives 30 by 21.
        /// </summary>
        Rectangle2D GetTaskTypeRectangle()
        {
            double actualW = Math.Min(MaxImageSize, Math.Min(Size.X, Size.Y) * 0.5);
            double actualH = 0.7 * actualW;
            return new Rectangle2D(ActualTextMargins.Left, ActualTextMargins.Top, actualW, actualH);
        }
        /// <summary>
        /// Maps fractions of the rectangle to absolute points; (0.5, 0.5) is its centre. Fractions
        /// outside 0..1 are used below to place Bezier control points past the slot's edges.
        /// </summary>
        Vector2D GetPoint(Rectangle2D rect, double x, double y) => rect.Location + rect.Size.MultiplyComponents(x, y);

        protected void DrawTaskTypeEmpty(IDrawingContext context)
        {
        }
        /// <summary>
        /// Envelope with colours inverted compared with Receive: the body is filled with Stroke,
        /// and the outline and flap are drawn with a pen in the Fill colour. The flap is a V from
        /// the top-left corner to the centre and on to the top-right corner.
        /// </summary>
        protected void DrawTaskTypeSend(IDrawingContext context)
        {
            Rectangle2D rect = GetTaskTypeRectangle();
            Vector2D A = GetPoint(rect, 0, 0);
            Pen pen = new Pen(Fill, StrokeWidth, LinePattern.Solid, 0, StrokeCap.Round, StrokeJoin.Round);
            context.DrawRectangle(rect.Location, rect.Size, 0, Stroke, pen);
            DrawingPathGeometry geo = new DrawingPathGeometry(A);
            geo.AddPolyLine(new Vector2D[]
            {
                GetPoint(rect, 0.5, 0.5),
                GetPoint(rect, 1,0)
            });
            context.DrawGeometry(geo, FillPattern.Transparent, pen);
        }
        /// <summary>
        /// Same envelope as Send with the normal colours: the body is filled with Fill, and the
        /// outline and flap are drawn in Stroke.
        /// </summary>
        protected void DrawTaskTypeReceive(IDrawingContext context)
        {
            Rectangle2D rect = GetTaskTypeRectangle();
            Vector2D A = GetPoint(rect, 0, 0);
            Pen pen = new Pen(Stroke, StrokeWidth, LinePattern.Solid, 0, StrokeCap.Round, StrokeJoin.Round);
            context.DrawRectangle(rect.Location, rect.Size, 0, Fill, pen);
            DrawingPathGeometry geo = new DrawingPathGeometry(A);
            geo.AddPolyLine(new Vector2D[]
            {
                GetPoint(rect, 0.5, 0.5),
                GetPoint(rect, 1,0)
            });
            context.DrawGeometry(geo, FillPattern.Transparent, pen);
        }
        /// <summary>
        /// Two closed paths. The lower one rises from the bottom corners through shoulder curves to
        /// p1 and p2 at mid-height, with a cubic dip between them. The upper one starts and ends at
        /// p1, arches above the slot through control points at y -0.2, and is filled with Stroke.
        /// Two vertical lines at x 0.25 and 0.75 run from 0.8 down to the bottom.
        /// </summary>
        protected void DrawTaskTypeUser(IDrawingContext context)
        {
            Rectangle2D rect = GetTaskTypeRectangle();
            Vector2D p1 = GetPoint(rect, 0.35, 0.5);
            Vector2D p2 = GetPoint(rect, 0.65, 0.5);
            DrawingPathGeometry geo = new DrawingPathGeometry(GetPoint(rect, 0, 1), true);
            geo.AddLine(GetPoint(rect, 0, 0.7));
            geo.AddQuadraticBezier(GetPoint(rect, 0.2, 0.5), p1);
            geo.AddCubicBezier(GetPoint(rect, 0.35, 0.8), GetPoint(rect, 0.65, 0.8), p2);
            geo.AddQuadraticBezier(GetPoint(rect, 0.8, 0.5), GetPoint(rect, 1, 0.7));
            geo.AddPolyLine(new Vector2D[]
            {
                GetPoint(rect, 1, 1),
                GetPoint(rect, 0, 1),
            });
            this.DrawGeometry(context, geo);

            this.DrawLine(context, GetPoint(rect, 0.25, 0.8), GetPoint(rect, 0.25, 1));
            this.DrawLine(context, GetPoint(rect, 0.75, 0.8), GetPoint(rect, 0.75, 1));

            DrawingPathGeometry geo2 = new DrawingPathGeometry(p1, true, true);
            geo2.AddCubicBezier(GetPoint(rect, 0.1, -0.2), GetPoint(rect, 0.9, -0.2), p2);
            geo2.AddQuadraticBezier(GetPoint(rect, 0.7, 0.3), GetPoint(rect, 0.7, 0.2));
            geo2.AddCubicBezier(GetPoint(rect, 0.5, 0.3), GetPoint(rect, 0.5, 0.1), GetPoint(rect, 0.35, 0.3));
            geo2.AddQuadraticBezier(GetPoint(rect, 0.35, 0.35), p1);
            context.DrawGeometry(geo2, Stroke, this.GetPen());
        }
        /// <summary>
        /// One closed 22-point polyline: a base along the bottom, then four lobes reaching right,
        /// centred near y 0.9, 0.7, 0.5 and 0.3, each turning back inward. After them come a top
        /// edge and the left side down to 0.9.
        /// </summary>
        protected void DrawTaskTypeManual(IDrawingContext context)
        {
            Rectangle2D rect = GetTaskTypeRectangle();
            DrawingPathGeometry geo = new DrawingPathGeometry(GetPoint(rect, 0.1, 1), true, true);
            geo.AddPolyLine(new Vector2D[]
            {
                GetPoint(rect, 0.7, 1),
                GetPoint(rect, 0.75, 0.9),
                GetPoint(rect, 0.7, 0.85),
                GetPoint(rect, 0.5, 0.8),
                GetPoint(rect, 0.8, 0.75),
                GetPoint(rect, 0.85, 0.7),
                GetPoint(rect, 0.8, 0.65),
                GetPoint(rect, 0.5, 0.6),
                GetPoint(rect, 0.9, 0.55),
                GetPoint(rect, 0.95, 0.5),
                GetPoint(rect, 0.9, 0.45),
                GetPoint(rect, 0.5, 0.4),
                GetPoint(rect, 0.95, 0.35),
                GetPoint(rect, 1, 0.3),
                GetPoint(rect, 0.95, 0.25),
                GetPoint(rect, 0.2, 0.2),
                GetPoint(rect, 0.5, 0.15),
                GetPoint(rect, 0.6, 0.1),
                GetPoint(rect, 0.1, 0.1),
                GetPoint(rect, 0, 0.2),
                GetPoint(rect, 0, 0.9)
            });
            this.DrawGeometry(context, geo);
        }
        /// <summary>
        /// Rectangle filled with Fill, a top band 20% high filled dark gray, one row line at 60% of
        /// the height, and one column line at 30% of the width running from under the band to the
        /// bottom.
        /// </summary>
        protected void DrawTaskTypeBusiness(IDrawingContext context)
        {
            Rectangle2D rect = GetTaskTypeRectangle();
            context.DrawRectangle(rect.Location, rect.Size, 0, Fill, this.GetPen());
            context.DrawRectangle(rect.Location, rect.Size.MultiplyComponents(1, 0.2), 0, new SolidFill(Color.DarkGray), this.GetPen());
            this.DrawLine(context, GetPoint(rect, 0, 0.6), GetPoint(rect, 1, 0.6));
            this.DrawLine(context, GetPoint(rect, 0.3, 0.2), GetPoint(rect, 0.3, 1));
        }
        /// <summary>
        /// Eight teeth, one every 45 degrees. Each tooth is a quad reaching from radius 0.8d out to
        /// d and 0.3d wide, where d is half the rectangle's smaller side. A circle of radius 0.5d
        /// is then drawn over the centre.
        /// </summary>
        void DrawGear(IDrawingContext context, Rectangle2D rect)
        {
            Vector2D center = GetPoint(rect, 0.5, 0.5);
            double d = Math.Min(rect.Size.X, rect.Size.Y) / 2;
            double d2 = d * 0.8;
            double d3 = d * 0.5;
            double d4 = d * 0.3;
            DrawingPathGeometry geo = new DrawingPathGeometry() { IsClosed = true, IsFilled = true };
            for (int i = 0; i < 8; i++)
            {
                double angle = Math.PI * 0.25 * i;
                Vector2D point1 = center + Vector2D.FromPolar(d, angle);
                Vector2D point2 = center + Vector2D.FromPolar(d2, angle);
                // Rotating the radial direction by 90 degrees gives the tooth's sideways
                // direction; dif is half the tooth width along it.
                Vector2D v = (point1 - point2).Rotate(Math.PI / 2);
                Vector2D dif = v.GetNormalized() * d4 / 2;
                // Only the first tooth sets the start point, so the closed path begins at that
                // tooth's inner corner.
                if (i == 0)
                    geo.StartPoint = point2 - dif;
                geo.AddPolyLine(new Vector2D[] { point2 - dif, point1 - dif, point1 + dif, point2 + dif });
            }
            this.DrawGeometry(context, geo);
            this.DrawEllipseByCenter(context, center, new Vector2D(d3, d3));
        }
        /// <summary>
        /// Two gears, each scaled to 80% of the slot. One sits at the slot's top-left; the other is
        /// shifted by 20% of the slot's size, so the two overlap and the second ends at the slot's
        /// bottom-right corner.
        /// </summary>
        protected void DrawTaskTypeService(IDrawingContext context)
        {
            Rectangle2D rect = GetTaskTypeRectangle();
            DrawGear(context, new Rectangle2D(rect.Location, rect.Size * 0.8));
            DrawGear(context, new Rectangle2D(rect.Location + rect.Size * 0.2, rect.Size * 0.8));
        }
        /// <summary>
        /// From the bottom-left, an S-curve climbs to (0.2, 0), a straight top edge runs right, and
        /// a mirrored S-curve descends to (0.8, 1); control points at x -0.3 and 1.3 lie outside
        /// the slot. Four text lines, 60% wide and 7% tall, sit at heights 0.2 and 0.4 from x 0.15,
        /// then at 0.6 and 0.8 from x 0.25.
        /// </summary>
        protected void DrawTaskTypeScript(IDrawingContext context)
        {
            Rectangle2D rect = GetTaskTypeRectangle();
            DrawingPathGeometry geo = new DrawingPathGeometry(rect.BottomLeft, true, true);
            geo.AddCubicBezier(GetPoint(rect, 0.5, 0.5), GetPoint(rect, -0.3, 0.5), GetPoint(rect, 0.2, 0));
            geo.AddLine(GetPoint(rect, 1, 0));
            geo.AddCubicBezier(GetPoint(rect, 0.5, 0.5), GetPoint(rect, 1.3, 0.5), GetPoint(rect, 0.8, 1));
            this.DrawGeometry(context, geo);
            Vector2D actualSize = rect.Size.MultiplyComponents(0.6, 0.07);
            context.DrawRectangle(GetPoint(rect, 0.15, 0.2), actualSize, 0, Stroke, this.GetPen());
            context.DrawRectangle(GetPoint(rect, 0.15, 0.4), actualSize, 0, Stroke, this.GetPen());
            context.DrawRectangle(GetPoint(rect, 0.25, 0.6), actualSize, 0, Stroke, this.GetPen());
            context.DrawRectangle(GetPoint(rect, 0.25, 0.8), actualSize, 0, Stroke, this.GetPen());
        }
        

        /// <summary>
        /// Id of the event port, used by RegisterPorts, which creates it, and by GetKnownPorts,
        /// which hides it.
        /// </summary>
        protected const string eventPortName = "event";
        
        /// <summary>
        /// Gets a port defined for event shape (if it is shown).
        /// </summary>
        public ConnectionPort EventPort => Ports[eventPortName];
        /// <summary>
        /// Adds the event port after the base ports. Its position is a lambda, so it is recomputed
        /// from the current Size: (0.75 * Size.X, Size.Y + S / 2), the bottom of the enlarged
        /// bounding box. For 120x80 that is (90, 95).
        /// </summary>
        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            RegisterPort(eventPortName, () => new Vector2D(Size.X * 0.75, Size.Y + S / 2), 90);
        }
        /// <summary>
        /// Yields ports in index order, skipping the event port while ShowEvent is false. EventPort
        /// still returns that port through Ports regardless of ShowEvent.
        /// </summary>
        public override IEnumerable<ConnectionPort> GetKnownPorts()
        {
            for (int i = 0; i < Ports.Count; i++)
            {
                if (Ports[i].Id == eventPortName && !ShowEvent)
                    continue;
                yield return Ports[i];
            }
        }
    }
}
