/*
 * Draws one ellipse of an ellipse cycle, plus the arrow along the chord to the next part's slot,
 * and exposes control points for the arrow's size. RecalcMathFields fills shared private fields
 * with that chord, its midpoint, direction and normal, and the arrow's end and cap points. Every
 * control point and GetArrow recalculate before reading them. Three or more parts get a straight
 * polygon arrow. One or two parts get DrawArrow's curved arrow, made from two half arrows joined
 * by arcs.
 */
using System;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("FlowCharts.EllipseCyclePart")]
	public class EllipseCyclePart : CyclePartBase
	{
		/// <summary>
		/// Null when the parent is missing or is not an EllipseCycle, so the members below then
		/// throw.
		/// </summary>
		public new EllipseCycle Parent => base.Parent as EllipseCycle;

		public double EllipseRadiusX => Parent.AbsoluteEllipseRadiusX;

		public double EllipseRadiusY => Parent.AbsoluteEllipseRadiusY;

		public EllipseCycleKind Kind => Parent.Kind;

		public Vector2D EllipseRadiusVector => new Vector2D(EllipseRadiusX, EllipseRadiusY);

		/// <summary>
		/// Lies on the cycle circle at Angle: Radius 100 and Angle 0 give Center + (100, 0).
		/// </summary>
		public Vector2D EllipseCenter
		{
			get
			{
				var angle = Angle;
				var radius = Radius;
				return Center + new Vector2D(radius * Math.Cos(angle), radius * Math.Sin(angle));
			}
		}

		public double ArrowWidth { get => Parent.AbsoluteArrowWidth; set => Parent.AbsoluteArrowWidth = value; }

		/// <summary>
		/// Sits half the shaft width from the chord, on the side opposite dir2. It is at the tail
		/// end for forward arrows, the cap end for Backward and the midpoint for DoubleSide.
		/// </summary>
		public Vector2D ArrowWidthControlPoint
		{
			get
			{
				RecalcMathFields();

				if (Kind != EllipseCycleKind.Backward && Kind != EllipseCycleKind.DoubleSide)
				{
					return back - dir2 * ArrowWidth / 2;
				}
				else if (Kind == EllipseCycleKind.Backward)
				{
					return cap - dir2 * ArrowWidth / 2;
				}
				else
				{
					return center - dir2 * ArrowWidth / 2;
				}
			}
			set
			{
				RecalcMathFields();

				// The width becomes twice the handle's distance to the chord, so a handle 5 units
				// away gives 10.
				ArrowWidth = GeometryUtilities.GetDistanceToLine(value, from, to) * 2;
			}
		}

		public double ArrowTotalLength { get => Parent.AbsoluteArrowTotalLength; set => Parent.AbsoluteArrowTotalLength = value; }

		public Vector2D ArrowTotalLengthControlPoint
		{
			get
			{
				RecalcMathFields();
				return Kind == EllipseCycleKind.Backward ? back : cap;
			}
			set
			{
				RecalcMathFields();
				// Doubled because back and cap lie half the total length on either side of the
				// line through center along dir2.
				ArrowTotalLength = GeometryUtilities.GetDistanceToLine(value, center, center + dir2) * 2;
			}
		}

		public double ArrowCapLength { get => Parent.AbsoluteArrowCapLength; set => Parent.AbsoluteArrowCapLength = value; }

		public double ArrowCapWidth { get => Parent.AbsoluteArrowCapWidth; set => Parent.AbsoluteArrowCapWidth = value; }

		public Vector2D ArrowCapControlPoint
		{
			get
			{
				RecalcMathFields();
				return Kind == EllipseCycleKind.Backward ? midBack + dir2 * (ArrowWidth / 2 + ArrowCapWidth) : midCap + dir2 * (ArrowWidth / 2 + ArrowCapWidth);
			}
			set
			{
				RecalcMathFields();
				// Cap width is measured from the shaft edge on the dir2 side, and cap length from
				// the line across the tip.
				ArrowCapWidth = GeometryUtilities.GetDistanceToLine(value, back + dir2 * ArrowWidth / 2, cap + dir2 * ArrowWidth / 2);
				if (Kind == EllipseCycleKind.Backward)
				{
					ArrowCapLength = GeometryUtilities.GetDistanceToLine(value, back, back + dir2);
				}
				else
				{
					ArrowCapLength = GeometryUtilities.GetDistanceToLine(value, cap, cap + dir2);
				}
			}
		}

		/// <summary>
		/// Scratch values shared by the properties above, GetArrow and DrawArrow; they are valid
		/// only after RecalcMathFields.
		/// </summary>
		private double radius;
		private double angle1;
		private double angle2;
		private Vector2D from;
		private Vector2D to;
		private Vector2D center;
		private Vector2D dir;
		private Vector2D dir2;
		private Vector2D back;
		private Vector2D cap;
		private Vector2D midBack;
		private Vector2D midCap;

		/// <summary>
		/// For one or two parts, mode picks which half (two parts) or quarter (one part) of the
		/// slot's arc the chord spans.
		/// </summary>
		private void RecalcMathFields(bool mode = false)
		{
			radius = Radius;

			angle1 = Angle;
			// With two parts and Angle 0, angle2 is π; mode false moves angle1 to π/2, and mode
			// true moves angle2 to π/2.
			angle2 = Angle + (Math.PI * 2) / Count;
			if (Count == 2)
			{
				if (!mode)
				{
					angle1 = (angle1 + angle2) / 2;
				}
				else
				{
					angle2 = (angle1 + angle2) / 2;
				}
			}

			if (Count == 1)
			{
				if (!mode)
				{
					angle1 = (angle1 + 3 * angle2) / 4;
				}
				else
				{
					angle2 = (3 * angle1 + angle2) / 4;
				}
			}

			from = Center + new Vector2D(radius * Math.Cos(angle1), radius * Math.Sin(angle1));
			to = Center + new Vector2D(radius * Math.Cos(angle2), radius * Math.Sin(angle2));
			center = (from + to) / 2;

			dir = (to - from).GetNormalized();
			dir2 = dir.Rotate(Math.PI / 2);

			back = center - dir * ArrowTotalLength / 2;
			cap = center + dir * ArrowTotalLength / 2;

			midBack = back + dir * ArrowCapLength;
			midCap = cap - dir * ArrowCapLength;
		}

		public override Rectangle2D Bounds => new Rectangle2D(EllipseCenter - EllipseRadiusVector, EllipseRadiusVector * 2);

		private Vector2D[] GetArrow(bool needRecalc = true)
		{
			if (needRecalc)
			{
				RecalcMathFields();
			}

			// DrawArrow picks index ranges from these outlines per kind, so reordering points also
			// means changing its top and bottom values.
			if (Kind == EllipseCycleKind.Backward)
			{
				return new Vector2D[] {
					cap + dir2 * ArrowWidth / 2,
					midBack + dir2 * ArrowWidth / 2,
					midBack + dir2 * ArrowWidth / 2 + dir2 * ArrowCapWidth,
					back,
					midBack - dir2 * ArrowWidth / 2 - dir2* ArrowCapWidth,
					midBack - dir2 * ArrowWidth / 2,
					cap - dir2 * ArrowWidth / 2,
				};
			}
			else if (Kind == EllipseCycleKind.DoubleSide)
			{
				return new Vector2D[] {
					cap,
					midCap + dir2 * ArrowWidth / 2 + dir2 * ArrowCapWidth,
					midCap + dir2 * ArrowWidth / 2,
					midBack + dir2 * ArrowWidth / 2,
					midBack + dir2 * ArrowWidth / 2 + dir2 * ArrowCapWidth,
					back,
					midBack - dir2 * ArrowWidth / 2 - dir2 * ArrowCapWidth,
					midBack - dir2 * ArrowWidth / 2,
					midCap - dir2 * ArrowWidth / 2,
					midCap - dir2 * ArrowWidth / 2 - dir2 * ArrowCapWidth,
				};
			}
			else
			{
				return new Vector2D[] {
					back + dir2 * ArrowWidth / 2,
					midCap + dir2 * ArrowWidth / 2,
					midCap + dir2 * ArrowWidth / 2 + dir2 * ArrowCapWidth,
					cap,
					midCap - dir2 * ArrowWidth / 2 - dir2* ArrowCapWidth,
					midCap - dir2 * ArrowWidth / 2,
					back - dir2 * ArrowWidth / 2,
				};
			}
		}

		protected override void DrawContent(IDrawingContext context)
		{
			DrawingExtensions.DrawEllipseByCenter(this, context, EllipseCenter, EllipseRadiusVector);

			if (Count > 2)
			{
				DrawingExtensions.DrawPolygon(this, context, GetArrow());
			}
			else
			{
				DrawArrow(context);
			}

			context.DrawText(Text, Bounds, VerticalAlignment, TextAlignment, this.GetFont(), TextFill, TextBackground, TextFormat);
		}

		private void DrawArrow(IDrawingContext context)
		{
			RecalcMathFields(false);

			var first = GetArrow(false);

			RecalcMathFields(true);

			var second = GetArrow(false);

			var n = first.Length;

			int top, bottom;

			// In the forward outline, indices 1 to 5 run through the tip at 3; the second half
			// supplies the tail edge from index 6 to 0.
			if (Kind == EllipseCycleKind.Backward)
			{
				top = n - 1;
				bottom = 0;
			}
			else if (Kind == EllipseCycleKind.DoubleSide)
			{
				top = n - 2;
				bottom = 2;
			}
			else
			{
				top = 1;
				bottom = 5;
			}

			var after = (bottom + 1) % n;
			var before = (top + n - 1) % n;

			var sqA = new DrawingPathGeometry(first[top], true, true);

			var i = top;
			while (top != bottom)
			{
				i = (i + 1) % n;
				sqA.AddLine(first[i]);
				if (i == bottom)
				{
					break;
				}
			}

			var singleCircle = Count == 1;

			var aw = ArrowWidth;
			// Angles are taken at center, which now holds the second half's chord midpoint, and
			// are converted to degrees for AddArc.
			var a1 = GeometryUtilities.ConvertToDegrees(GeometryUtilities.GetAngleBy3Points(first[bottom], center, second[after]));
			// With Radius 100 and shaft width 10, r1 is 80 and r2 is 70; Backward and DoubleSide
			// swap them.
			var r1 = radius * 0.8;
			var a2 = GeometryUtilities.ConvertToDegrees(GeometryUtilities.GetAngleBy3Points(second[before], center, first[top]));
			var r2 = Math.Max(r1 - aw, 1);

			if (Kind == EllipseCycleKind.DoubleSide || Kind == EllipseCycleKind.Backward)
			{
				var t = r1; r1 = r2; r2 = t;
			}

			sqA.AddArc(new Vector2D(r1, r1), a1, singleCircle, DrawingSweepDirection.Clockwise, second[after]);

			var j = after;
			while (after != before)
			{
				j = (j + 1) % n;
				sqA.AddLine(second[j]);
				if (j == before)
				{
					break;
				}
			}

			sqA.AddArc(new Vector2D(r2, r2), a2, singleCircle, DrawingSweepDirection.Counterclockwise, first[top]);

			DrawingExtensions.DrawGeometry(this, context, sqA);
		}
	}
}
