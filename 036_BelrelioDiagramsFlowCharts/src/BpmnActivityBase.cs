/*
 * Abstract base for BPMN activity shapes that supplies shared drawing helpers: border styles,
 * small markers centred along the bottom edge, and task-type icons placed at the top-left text
 * margin, all sized from the current Size. The helpers draw in the shape's local coordinates, with
 * (0,0) as the top-left corner and Size as the far corner. The ShowEvent flag ties three members
 * together: the event port is always registered, but GetKnownPorts hides it and GetBoundingBox
 * skips the extra S/2 strip below the shape unless ShowEvent is true.
 */
using System;
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts
{
	public abstract class BpmnActivityBase : TextBlockBase
	{
		/// <summary>
		/// Id of the extra port registered in RegisterPorts; GetKnownPorts compares each port's Id
		/// against it to filter that port out while ShowEvent is false.
		/// </summary>
		protected const string eventPortName = "event";

		protected double MaxImageSize => 30.0;
		protected double Displacement => 5.0;
		/// <summary>
		/// Inset for inner borders: 5% of the smaller side, clamped to [3, 7]. For example, 100x60
		/// gives 3 (from 3), and 200x160 gives 7 (8 clamped down).
		/// </summary>
		protected double Clearance => MathUtilities.Clamp(Math.Min(Size.X, Size.Y) * 0.05, 3.0, 7.0);
		/// <summary>
		/// A quarter of the width or half the height, whichever is smaller, but never below 20. For
		/// example, 120x60 gives 30, while 60x30 gives 15, raised to 20; the event port sits S/2
		/// below the bottom edge.
		/// </summary>
		protected double S => Math.Max(20, Math.Min(Size.X / 4, Size.Y / 2));

		public static readonly AutomatedPropertyKey ShowEventPropertyKey = new AutomatedPropertyKey();

		[AutomatedProperty(DefaultValue = false, IsNotNull = true)]
		[UpdatesVisuals]
		public bool ShowEvent
		{
			// The getter unboxes straight to bool, so it depends on the stored value never being
			// null.
			get { return (bool)GetValue(ShowEventPropertyKey); }
			set { SetValue(ShowEventPropertyKey, value); }
		}

		public override Rectangle2D GetBoundingBox()
		{
			// With the event shown, the logical height grows by S/2 so the box reaches the event
			// port at Size.Y + S/2; rotation is applied before the box is taken.
			if(!ShowEvent)
				return base.GetBoundingBox();

			var logicalBounds = new LogicalBounds(Location, Size + new Vector2D(0, S / 2), Rotation);
			
			return logicalBounds.GetBoundingBox();
		}

		protected void DrawOneRectangle(IDrawingContext context, double indent = 0)
		{
			var d = Displacement;

			// Caps the inset at half the smaller side so the width and height passed below never
			// go negative; for example, 40x20 with indent 15 becomes 10, giving a 20x0 rectangle.
			indent = Math.Min(indent, Math.Min(Size.X, Size.Y) / 2);

			this.DrawRectangle(context, new Vector2D(indent, indent), new Vector2D(Size.X - 2 * indent, Size.Y - 2 * indent), d);
		}

		/// <summary>
		/// Same inset rule as the other overload, but with an explicit fill; DrawBorderCallActivity
		/// uses it to fill the outer rectangle with Stroke before drawing the inset one.
		/// </summary>
		protected void DrawOneRectangle(IDrawingContext context, FillPattern fill, double indent = 0)
		{
			var d = Displacement;

			indent = Math.Min(indent, Math.Min(Size.X, Size.Y) / 2);

			context.DrawRectangle(new Vector2D(indent, indent), new Vector2D(Size.X - 2 * indent, Size.Y - 2 * indent), d, fill, this.GetPen());
		}

		protected void DrawMarkerTask(IDrawingContext context)
		{
		}

		protected void DrawMarkerMultipleInstances(IDrawingContext context)
		{
			// Bar width is at most MaxImageSize/4 (7.5) or 5% of the smaller side; bar height is
			// four widths, and the gap is at least 3.
			var rectH = Math.Min(MaxImageSize / 4, Math.Min(Size.X, Size.Y) * 0.05);
			var rectW = rectH * 4;
			var dy = Math.Max(3, rectH * 0.5);
			var bottom = rectH;

			// Starting 1.5 bar widths plus one gap left of centre puts the middle bar's centre on
			// Size.X/2. For example, 100x60 gives width 3, height 12 and gap 3, so bars start at x
			// 42.5, 48.5 and 54.5, with top at 45.
			var left = Size.X / 2 - 1.5 * rectH - dy;
			var top = Size.Y - bottom - rectW;

			// vertical
			context.DrawRectangle(new Vector2D(left, top), new Vector2D(rectH, rectW), 0, Stroke, this.GetPen());

			context.DrawRectangle(new Vector2D(left + rectH + dy, top), new Vector2D(rectH, rectW), 0, Stroke, this.GetPen());

			context.DrawRectangle(new Vector2D(left + rectH + dy + rectH + dy, top), new Vector2D(rectH, rectW), 0, Stroke, this.GetPen());
		}

		protected void DrawMarkerCollapsedSubprocess(IDrawingContext context)
		{
			// Marker size is 20% of the smaller side, kept within [10, 30]; the marker is centred
			// horizontally and lifted 10% of its height off the bottom edge.
			var imageSize = Math.Min(MaxImageSize, Math.Max(10, Math.Min(Size.X, Size.Y) * 0.2));

			var width = imageSize;
			var height = width;

			var clearance = height * 0.1;

			var left = Size.X / 2 - imageSize / 2;
			var top = Size.Y - clearance - height;

			// Fraction of the box left clear at each end of both plus-sign arms.
			var lineIndent = 0.2;

			this.DrawRectangle(context, new Vector2D(left, top), new Vector2D(imageSize, height), 0);

			// plus
			this.DrawLine(context, new Vector2D(left + imageSize * lineIndent, top + height / 2), new Vector2D(left + imageSize * (1 - lineIndent), top + height / 2));
			this.DrawLine(context, new Vector2D(left + imageSize / 2, top + height * lineIndent), new Vector2D(left + imageSize / 2, top + height * (1 - lineIndent)));
		}

		protected void DrawMarkerLoop(IDrawingContext context)
		{
			// Same sizing and placement as the collapsed-subprocess marker.
			var imageSize = Math.Min(MaxImageSize, Math.Max(10, Math.Min(Size.X, Size.Y) * 0.2));

			var width = imageSize;
			var height = width;

			var clearance = height * 0.1;

			var left = Size.X / 2 - imageSize / 2;
			var top = Size.Y - clearance - height;

			var centerX = left + imageSize / 2;
			var centerY = top + height / 2;
			var r = imageSize / 2;
			var angleDegrees = 340;
			var angle = GeometryUtilities.ConvertToRadians(angleDegrees);
			// Angles are shifted by 5π/2 so that 340 degrees is measured counterclockwise from the
			// bottom of the circle, in screen coordinates with y pointing down.
			var endX = centerX + r * Math.Cos(5 * Math.PI / 2 - angle);
			var endY = centerY + r * Math.Sin(5 * Math.PI / 2 - angle);

			// Arrowhead arms are at least 4 long. One arm points straight up, and the other points
			// at 162° (9π/10), to the left and slightly down.
			var arrowLength = Math.Max(4, imageSize * 0.2);

			var arc = new DrawingPathGeometry(new Vector2D(centerX, centerY + r), false, false);

			arc.AddArc(new Vector2D(r, r), 360 - angleDegrees, true, DrawingSweepDirection.Counterclockwise, new Vector2D(endX, endY));

			this.DrawGeometry(context, arc);

            this.DrawLine(context, new Vector2D(endX, endY), new Vector2D(endX, endY - arrowLength));
            this.DrawLine(context, new Vector2D(endX, endY), new Vector2D(endX + arrowLength * Math.Cos(Math.PI * 9 / 10), endY + arrowLength * Math.Sin(Math.PI * 9 / 10)));

		}

		protected void DrawMarkerAdHocSubprocess(IDrawingContext context)
		{
			var imageSize = Math.Min(MaxImageSize, Math.Max(10, Math.Min(Size.X, Size.Y) * 0.2));

			var width = imageSize;
			var height = width;

			var clearance = height * 0.1;

			var left = Size.X / 2 - imageSize / 2;
			var top = Size.Y - clearance - height;

			var waveHeight = height * 0.2;

			// (height - waveHeight + waveHeight) / 2 equals height / 2, so the wave's baseline is
			// the marker's vertical middle.
			var topWave = top + (height - waveHeight + waveHeight) / 2;
			var wavePointOffsetHeight = waveHeight * 0.3;


			// Nine points form a closed band. The first half runs left to right along the upper
			// wave, and the second half comes back along the same wave shifted down by 2 ×
			// wavePointOffsetHeight. Points 0 and 8 coincide, so the outline closes.
			var pts = new Vector2D[]
			{
				new Vector2D(left + imageSize * 0, topWave),
				new Vector2D(left + imageSize * 0.25, topWave - waveHeight - wavePointOffsetHeight),
				new Vector2D(left + imageSize * 0.5, topWave - wavePointOffsetHeight),
				new Vector2D(left + imageSize * 0.75, topWave + waveHeight - wavePointOffsetHeight),
				new Vector2D(left + imageSize * 1, topWave),
				new Vector2D(left + imageSize * 0.75, topWave + waveHeight + wavePointOffsetHeight),
				new Vector2D(left + imageSize * 0.5, topWave + wavePointOffsetHeight),
				new Vector2D(left + imageSize * 0.25, topWave - waveHeight + wavePointOffsetHeight),
				new Vector2D(left + imageSize * 0, topWave),
			};
			
			var waveGeometry = new DrawingPathGeometry(pts[0]);

			// Each quadratic uses an odd-indexed point as its control and the next even-indexed
			// point as its end.
			waveGeometry.AddQuadraticBezier(pts[1], pts[2]);
			waveGeometry.AddQuadraticBezier(pts[3], pts[4]);
			waveGeometry.AddQuadraticBezier(pts[5], pts[6]);
			waveGeometry.AddQuadraticBezier(pts[7], pts[8]);

			this.DrawGeometry(context, waveGeometry, Stroke);
		}

		protected void DrawMarkerSequental(IDrawingContext context)
		{
			// Horizontal counterpart of the multiple-instances marker: rectW is bar thickness,
			// rectH is bar length (four times the thickness), and the gap is at least 2.
			var rectW = Math.Min(MaxImageSize / 4, Math.Min(Size.X, Size.Y) * 0.05);
			var rectH = rectW * 4;
			var dy = Math.Max(2, rectW * 0.5);
			var bottom = rectW;

			var left = Size.X / 2 - rectH / 2;
			// Leaves one thickness of margin below the stack of three bars and two gaps. For
			// example, 100x60 gives thickness 3, length 12 and gap 2, so left is 44 and the bars
			// start at y 44, 49 and 54.
			var top = Size.Y - bottom - 3 * rectW -  2 * dy;

			// horizontal
			context.DrawRectangle(new Vector2D(left, top), new Vector2D(rectH, rectW), 0, Stroke, this.GetPen());

			context.DrawRectangle(new Vector2D(left, top + rectW + dy), new Vector2D(rectH, rectW), 0, Stroke, this.GetPen());

			context.DrawRectangle(new Vector2D(left, top + rectW + dy + rectW + dy), new Vector2D(rectH, rectW), 0, Stroke, this.GetPen());
		}

		protected void DrawMarkerCompensation(IDrawingContext context)
		{
			// 2.5 times the bar size used by the other markers, so at most 18.75. Each triangle is
			// that wide and twice as tall, and 25% of the height is left below.
			var imageSize = Math.Min(MaxImageSize / 4, Math.Min(Size.X, Size.Y) * 0.05) * 2.5;

			var width = imageSize;
			var height = width * 2;

			var clearance = height * 0.25;

			// Two left-pointing triangles sit side by side, each imageSize wide; starting one
			// width left of centre keeps the pair centred.
			var left = Size.X / 2 - imageSize;
			var top = Size.Y - clearance - height;

			this.DrawPolygon(context, new Vector2D[] { new Vector2D(left, top + height / 2), new Vector2D(left + imageSize, top), new Vector2D(left + imageSize, top + height) });
			this.DrawPolygon(context, new Vector2D[] { new Vector2D(imageSize + left, top + height / 2), new Vector2D(imageSize + left + imageSize, top), new Vector2D(imageSize + left + imageSize, top + height) });
		}

		protected void DrawBorderTask(IDrawingContext context)
		{
			DrawOneRectangle(context);
		}

		protected void DrawBorderTransaction(IDrawingContext context)
		{
			DrawOneRectangle(context); 
			// Double border: the full rectangle, then a second one inset by Clearance.
			DrawOneRectangle(context, Clearance);
		}

		protected void DrawBorderEventSubProcess(IDrawingContext context)
		{
			// Full-size rounded rectangle filled with Fill and outlined with a dotted pen.
			context.DrawRectangle(Vector2D.Empty, Size, Displacement, Fill, new Pen(Stroke, StrokeWidth, LinePattern.Dot));
		}

		protected void DrawBorderCallActivity(IDrawingContext context)
		{
			DrawOneRectangle(context, Stroke);
			DrawOneRectangle(context, Clearance);
		}

		private Rectangle2D GetTaskTypeRectangle()
		{
			// Icon width is at most 30 or half the smaller side, and height is 70% of that. For
			// example, 100x60 gives 30x21 at the top-left text margin.
			var imageSize = Math.Min(MaxImageSize, Math.Min(Size.X, Size.Y) * 0.5);
			var height = 0.7 * imageSize;

			return new Rectangle2D(TextMargins.Left, TextMargins.Top, imageSize, height);
		}

		private Vector2D GetPoint(Rectangle2D rect, double x, double y)
		{
			// Maps fractions of the rectangle to points: (0,0) is top-left and (1,1) is
			// bottom-right. Values outside 0..1, such as -0.2 or 1.3, give curve control points
			// outside the icon.
			return rect.Location + rect.Size.MultiplyComponents(x, y);
		}

		protected void DrawTaskTypeEmpty(IDrawingContext context)
		{
		}

		protected void DrawTaskTypeSend(IDrawingContext context)
		{
			var rect = GetTaskTypeRectangle();
			
			// Envelope body filled with Stroke and edged in the Fill colour, so the flap lines
			// show light on a dark body; DrawTaskTypeReceive swaps the two colours.
			var edge = new Pen(Fill, StrokeWidth, LinePattern.Solid);
			
			context.DrawRectangle(rect.Location, rect.Size, 0, Stroke, edge);

			var geometry = new DrawingPathGeometry(rect.TopLeft, false, false);
			geometry.AddPolyLine(rect.Center, rect.TopRight);
			context.DrawGeometry(geometry, FillPattern.Transparent,edge);
		}

		protected void DrawTaskTypeReceive(IDrawingContext context)
		{
			var rect = GetTaskTypeRectangle();

			var edge = new Pen(Stroke, StrokeWidth, LinePattern.Solid);
			
			context.DrawRectangle(rect.Location, rect.Size, 0, Fill, edge);

			// The flap runs from the top-left corner down to the centre and back up to the
			// top-right corner.
			var geometry = new DrawingPathGeometry(rect.TopLeft, false, false);
			geometry.AddPolyLine(rect.Center, rect.TopRight);

			context.DrawGeometry(geometry, FillPattern.Transparent, edge);
		}

		protected void DrawTaskTypeUser(IDrawingContext context)
		{
			var rect = GetTaskTypeRectangle();

			var pMiddle = GetPoint(rect, 0.35, 0.5);
			var pRight = GetPoint(rect, 0.65, 0.5);

			// Shoulder outline: up the left side, curving into pMiddle, dipping to 0.8 between
			// pMiddle and pRight for the collar, then back down the right side.
			var mainContour = new DrawingPathGeometry(GetPoint(rect, 0, 1), true, false);

			mainContour.AddLine(GetPoint(rect, 0, 0.7));
			mainContour.AddQuadraticBezier(GetPoint(rect, 0.2, 0.5), pMiddle);
			mainContour.AddCubicBezier(GetPoint(rect, 0.35, 0.8), GetPoint(rect, 0.65, 0.8), pRight);
			mainContour.AddQuadraticBezier(GetPoint(rect, 0.8, 0.5), GetPoint(rect, 1, 0.7));
			mainContour.AddPolyLine(GetPoint(rect, 1, 1), GetPoint(rect, 0, 1));

			this.DrawGeometry(context, mainContour);

			this.DrawLine(context, GetPoint(rect, 0.25, 0.8), GetPoint(rect, 0.25, 1));
			this.DrawLine(context, GetPoint(rect, 0.75, 0.8), GetPoint(rect, 0.75, 1));

			// Head path from pMiddle to pRight, bulging above the icon through control points at y
			// -0.2; it is filled with Stroke.
			var geometry = new DrawingPathGeometry(pMiddle, true, true);

			geometry.AddCubicBezier(GetPoint(rect, 0.1, -0.2), GetPoint(rect, 0.9, -0.2), pRight);
			geometry.AddQuadraticBezier(GetPoint(rect, 0.7, 0.3), GetPoint(rect, 0.7, 0.2));
			geometry.AddCubicBezier(GetPoint(rect, 0.5, 0.3), GetPoint(rect, 0.5, 0.1), GetPoint(rect, 0.35, 0.3));
			geometry.AddQuadraticBezier(GetPoint(rect, 0.35, 0.35), pMiddle);

			context.DrawGeometry(geometry, Stroke, this.GetPen());

			
		}

		protected void DrawTaskTypeManual(IDrawingContext context)
		{
			var rect = GetTaskTypeRectangle();
			
			// Closed hand outline: points step in to x 0.5 and out to the right, forming stacked
			// fingers, then return along the left edge.
			var geometry = new DrawingPathGeometry(GetPoint(rect, 0.1, 1), true, true);

			geometry.AddPolyLine(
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
			);
			
			this.DrawGeometry(context, geometry);
		}

		protected void DrawTaskTypeBusiness(IDrawingContext context)
		{
			var rect = GetTaskTypeRectangle();

			context.DrawRectangle(rect.Location, rect.Size, 0, Fill, this.GetPen());
			// Header band covering the top 20% is filled dark gray; the two lines below split the
			// rest into a small table.
			context.DrawRectangle(rect.Location, rect.Size.MultiplyComponents(1, 0.2), 0, new SolidFill(System.Windows.Media.Colors.DarkGray), this.GetPen());

			this.DrawLine(context, GetPoint(rect, 0, 0.6), GetPoint(rect, 1, 0.6));
			this.DrawLine(context, GetPoint(rect, 0.3, 0.2), GetPoint(rect, 0.3, 1));
		}

		private void DrawGear(IDrawingContext context, Rectangle2D rect)
		{
			var center = GetPoint(rect, 0.5, 0.5);

			// Tooth tips sit at radius r and roots at 0.8r, each tooth is 0.3r wide, and the hub
			// circle has radius 0.5r. For example, r = 10 gives roots at 8, teeth 3 wide and a hub
			// of 5.
			var r = Math.Min(rect.Size.X, rect.Size.Y) / 2;
			var r2 = r * 0.8;
			var r3 = r * 0.5;
			var f = r * 0.3;

			var geometry = new DrawingPathGeometry()
			{
				IsClosed = true,
				IsFilled = true
			};

			for (int i = 0; i < 8; i++)
			{
				var angle = Math.PI * 2 / 8 * i;

				var outer = center + Vector2D.FromPolar(r, angle);
				var inner = center + Vector2D.FromPolar(r2, angle);

				// Unit vector perpendicular to the tooth's radial direction, scaled to half the
				// tooth width, so each tooth spans f across.
				var normal = (outer - inner).Rotate(Math.PI / 2).GetNormalized() * f / 2;

				// The first corner of the first tooth becomes the path start, so the eight teeth,
				// spaced 45° apart, join into one closed filled outline.
				if (i == 0)
					geometry.StartPoint = inner - normal;

				geometry.AddPolyLine(
					inner - normal,
					outer - normal,
					outer + normal,
					inner + normal);
			}

			this.DrawGeometry(context, geometry);

			this.DrawEllipseByCenter(context, center, new Vector2D(r3, r3));
		}

		protected void DrawTaskTypeService(IDrawingContext context)
		{
			var rect = GetTaskTypeRectangle();

			// Two gears, each 80% of the icon, offset diagonally by 20% so they overlap.
			DrawGear(context, new Rectangle2D(rect.Location, rect.Size *0.8));
			DrawGear(context, new Rectangle2D(rect.Location + rect.Size * 0.2, rect.Size * 0.8));
		}

		protected void DrawTaskTypeScript(IDrawingContext context)
		{
			var rect = GetTaskTypeRectangle();

			// Scroll outline: both sides curl through control points at x -0.3 and 1.3, outside
			// the icon.
			var geometry = new DrawingPathGeometry(rect.BottomLeft, true, true);
			geometry.AddCubicBezier(GetPoint(rect,0.5,0.5), GetPoint(rect, -0.3, 0.5), GetPoint(rect, 0.2, 0));
			geometry.AddLine(GetPoint(rect, 1, 0));
			geometry.AddCubicBezier(GetPoint(rect, 0.5, 0.5), GetPoint(rect, 1.3, 0.5), GetPoint(rect, 0.8, 1));
			this.DrawGeometry(context, geometry);

			// Four thin bars, 60% wide and 7% high, stand for lines of text; the lower two are
			// shifted right by a tenth.
			var ss = rect.Size.MultiplyComponents(0.6, 0.07);
			context.DrawRectangle(GetPoint(rect, 0.15, 0.2), ss, 0, Stroke, this.GetPen());
			context.DrawRectangle(GetPoint(rect, 0.15, 0.4), ss, 0, Stroke, this.GetPen());
			context.DrawRectangle(GetPoint(rect, 0.25, 0.6), ss, 0, Stroke, this.GetPen());
			context.DrawRectangle(GetPoint(rect, 0.25, 0.8), ss, 0, Stroke, this.GetPen());
		}

		/// <summary>
		/// Looked up by name, so it returns the port even while ShowEvent is false.
		/// </summary>
		public ConnectionPort EventPort => Ports[eventPortName];

		protected override void RegisterPorts()
		{
			base.RegisterPorts();

			// The position is given as a function of the current Size: 75% across and S/2 below
			// the bottom edge.
			RegisterPort(eventPortName, () => new Vector2D(Size.X * 0.75, Size.Y + S / 2), 90);
		}

		public override IEnumerable<ConnectionPort> GetKnownPorts()
		{
			// Yields every port except the event port, which is included only when ShowEvent is
			// true; because of yield, ShowEvent is read during enumeration, not when the method is
			// called.
			for (int i = 0; i < Ports.Count; i++)
			{
				if (Ports[i].Id != eventPortName || ShowEvent)
					yield return Ports[i];
			}
		}
	}

	
}
