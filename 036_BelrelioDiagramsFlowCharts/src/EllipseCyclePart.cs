/*
 * Draws one segment of an elliptic cycle diagram. The segment is an ellipse placed at angle Angle
 * on a circle of Radius around Center, plus an arrow laid along the chord toward the next angle
 * step. Arrow sizes and Kind are read from and written to the parent EllipseCycle, so dragging one
 * part's control point changes every part under that parent. RecalcMathFields fills the private
 * fields that GetArrow, the control points and DrawArrow read, so it has to run before them. With
 * more than two parts the arrow is a straight polygon; with one or two, DrawArrow bends it with
 * arcs.
 */
using System;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	/// Дуга круговой диаграммы
	/// </summary>
	[StoredClass("FlowCharts.EllipseCyclePart")]
	public class EllipseCyclePart : CyclePartBase
	{
		/// <summary>
		/// These are scratch values overwritten by every RecalcMathFields call and are valid only
		/// for the mode it was last called with.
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
		/// Родительсий контейнер
		/// </summary>
		public EllipseCycle Parent
		{
			get
			{
				// Every arrow property goes through Parent, so they all need the part to sit
				// inside an EllipseCycle.
				return Container as EllipseCycle;
			}
		}

		/// <summary>
		/// The chord spans Angle to Angle + 2π/Count, and mode picks which half of it is used when
		/// Count is 1 or 2.
		/// </summary>
		private void RecalcMathFields(bool mode = false)
		{
			radius = Radius;

			angle1 = Angle;
			angle2 = Angle + 2 * Math.PI / Count;
			// Count 2 gives A to A+π; mode false keeps A+π/2 to A+π and mode true keeps A to
			// A+π/2.
			if (Count == 2)
			{
				if (!mode)
					angle1 = (angle1 + angle2) / 2;
				else
					angle2 = (angle1 + angle2) / 2;
			}
			// Count 1 gives A to A+2π; mode false keeps A+1.5π to A+2π and mode true keeps A to
			// A+π/2.
			if (Count == 1)
			{
				if (!mode)
					angle1 = (angle1 + 3 * angle2) / (3 + 1);
				else
					angle2 = (3 * angle1 + angle2) / (3 + 1);
			}

			from = Center + new Vector2D(radius * Math.Cos(angle1), radius * Math.Sin(angle1));
			to = Center + new Vector2D(radius * Math.Cos(angle2), radius * Math.Sin(angle2));
			// back and cap lie half the total arrow length either side of the chord midpoint, and
			// midBack and midCap sit one cap length inward, where the heads begin; dir2 is the
			// chord direction turned 90 degrees.
			center = (from + to) / 2;
			dir = (to - from).GetNormalized();
			dir2 = dir.Rotate(GeometryUtilities.ConvertToRadians(90));
			back = center - dir * ArrowTotalLength / 2;
			cap = center + dir * ArrowTotalLength / 2;
			midBack = back + dir * ArrowCapLength;
			midCap = cap - dir * ArrowCapLength;
		}

		#region Arrow

		/// <summary>
		/// Длина радиусов по оси X
		/// </summary>
		public double EllipseRadiusX
		{
			get
			{
				return Parent.AbsoluteEllipseRadiusX;
			}
		}

		/// <summary>
		/// Длина радиусов по оси Y
		/// </summary>
		public double EllipseRadiusY
		{
			get
			{
				return Parent.AbsoluteEllipseRadiusY;
			}
		}

		/// <summary>
		/// Вид стрелки
		/// </summary>
		public EllipseCycleKind Kind
		{
			get
			{
				return Parent.Kind;
			}
		}

		/// <summary>
		/// Вектор-радиус
		/// </summary>
		public Vector2D EllipseRadiusVector
		{
			get
			{
				return new Vector2D(EllipseRadiusX, EllipseRadiusY);
			}
		}

		/// <summary>
		/// Центр эллипса
		/// </summary>
		public Vector2D EllipseCenter
		{
			get
			{
				double angle = Angle;
				double distanceOfCenter = Radius;
				// This is the same point as the chord start before the Count 1 and 2 adjustments.
				return Center + new Vector2D(distanceOfCenter * Math.Cos(angle), distanceOfCenter * Math.Sin(angle));
			}
		}

		/// <summary>
		/// Ширина конца стрелки
		/// </summary>
		public double ArrowWidth
		{
			get
			{
				return Parent.AbsoluteArrowWidth;
			}
			set
			{
				Parent.AbsoluteArrowWidth = value;
			}
		}

		/// <summary>
		/// Контрольная точка
		/// </summary>
		public Vector2D ArrowWidthControlPoint
		{
			get
			{
				RecalcMathFields(false);
				if (Kind == EllipseCycleKind.Forward)
				{
					// The handle sits half a width off the chord on the -dir2 side, at the tail
					// for Forward, at the head end for Backward and at the midpoint for
					// DoubleSide.
					return back - dir2 * ArrowWidth / 2;
				}
				if (Kind == EllipseCycleKind.Backward)
				{
					return cap - dir2 * ArrowWidth / 2;
				}
				return center - dir2 * ArrowWidth / 2;
			}
			set
			{
				RecalcMathFields(false);
				// The dragged point's distance from the chord is doubled into the full width, e.g.
				// 6 units off gives ArrowWidth 12.
				ArrowWidth = GeometryUtilities.GetDistanceToLine(value, from, to) * 2;
			}
		}

		/// <summary>
		/// Длина стрелки
		/// </summary>
		public double ArrowTotalLength
		{
			get
			{
				return Parent.AbsoluteArrowTotalLength;
			}
			set
			{
				Parent.AbsoluteArrowTotalLength = value;
			}
		}

		/// <summary>
		/// Контрольная точка
		/// </summary>
		public Vector2D ArrowTotalLengthControlPoint
		{
			get
			{
				RecalcMathFields(false);
				if (Kind == EllipseCycleKind.Backward)
				{
					return back;
				}
				return cap;
			}
			set
			{
				RecalcMathFields(false);
				// The distance is measured to the line through the midpoint across the chord and
				// doubled, so the arrow stays centred on the midpoint.
				ArrowTotalLength = GeometryUtilities.GetDistanceToLine(value, center, center + dir2) * 2;
			}
		}

		/// <summary>
		/// Длина замыкающей стрелы
		/// </summary>
		public double ArrowCapLength
		{
			get
			{
				return Parent.AbsoluteArrowCapLength;
			}
			set
			{
				Parent.AbsoluteArrowCapLength = value;
			}
		}

		/// <summary>
		/// Ширина замыкающей стрелы
		/// </summary>
		public double ArrowCapWidth
		{
			get
			{
				return Parent.AbsoluteArrowCapWidth;
			}
			set
			{
				Parent.AbsoluteArrowCapWidth = value;
			}
		}

		/// <summary>
		/// Контрольная точка
		/// </summary>
		public Vector2D ArrowCapControlPoint
		{
			get
			{
				RecalcMathFields(false);
				if (Kind == EllipseCycleKind.Backward)
					return midBack + dir2 * (ArrowWidth / 2 + ArrowCapWidth);
				return midCap + dir2 * (ArrowWidth / 2 + ArrowCapWidth);
			}
			set
			{
				RecalcMathFields(false);
				// Cap width is the distance to the shaft's +dir2 edge, and cap length is the
				// distance to the line across the tip at the head's end.
				ArrowCapWidth = GeometryUtilities.GetDistanceToLine(value, back + dir2 * ArrowWidth / 2, cap + dir2 * ArrowWidth / 2);
				if (Kind == EllipseCycleKind.Backward)
					ArrowCapLength = GeometryUtilities.GetDistanceToLine(value, back, back + dir2);
				else
					ArrowCapLength = GeometryUtilities.GetDistanceToLine(value, cap, cap + dir2);
			}
		}

		#endregion

		#region Overriden

		public override Rectangle2D Bounds
		{
			get
			{
				// Bounds covers only the ellipse, not the arrow.
				return new Rectangle2D(EllipseCenter - EllipseRadiusVector, EllipseRadiusVector * 2);
			}
		}

		private Vector2D[] GetArrow(bool needRecalc = true)
		{
			if (needRecalc)
				RecalcMathFields(false);

			// Each polygon walks the outline with shaft edges half a width from the chord and
			// barbs a further cap width out: Backward has its tip at back, the default Forward at
			// cap, and DoubleSide has both (10 points instead of 7).
			if (Kind == EllipseCycleKind.Backward)
				return new Vector2D[]
				{
					cap + dir2 * ArrowWidth / 2,
					midBack + dir2 * ArrowWidth / 2,
					midBack + dir2 * ArrowWidth / 2 + dir2 * ArrowCapWidth,
					back,
					midBack - dir2 * ArrowWidth / 2 - dir2 * ArrowCapWidth,
					midBack - dir2 * ArrowWidth / 2,
					cap - dir2 * ArrowWidth / 2
				};
			if (Kind == EllipseCycleKind.DoubleSide)
				return new Vector2D[]
				{
					cap,
					midCap + dir2 * ArrowWidth / 2 + dir2 * ArrowCapWidth,
					midCap + dir2 * ArrowWidth / 2,
					midBack + dir2 * ArrowWidth / 2,
					midBack + dir2 * ArrowWidth / 2 + dir2 * ArrowCapWidth,
					back,
					midBack - dir2 * ArrowWidth / 2 - dir2 * ArrowCapWidth,
					midBack - dir2 * ArrowWidth / 2,
					midCap - dir2 * ArrowWidth / 2,
					midCap - dir2 * ArrowWidth / 2 - dir2 * ArrowCapWidth
				};
			return new Vector2D[]
			{
				back + dir2 * ArrowWidth / 2,
				midCap + dir2 * ArrowWidth / 2,
				midCap + dir2 * ArrowWidth / 2 + dir2 * ArrowCapWidth,
				cap,
				midCap - dir2 * ArrowWidth / 2 - dir2 * ArrowCapWidth,
				midCap - dir2 * ArrowWidth / 2,
				back - dir2 * ArrowWidth / 2
			};
		}

		protected override void DrawContent(IDrawingContext context)
		{
			this.DrawEllipseByCenter(context, EllipseCenter, EllipseRadiusVector);
			if (Count > 2)
				this.DrawPolygon(context, GetArrow(true));
			else
				DrawArrow(context);
			// Text is laid out in the ellipse's bounds.
			context.DrawText(Text, Bounds, VerticalAlignment, TextAlignment, this.GetFont(), TextFill, TextBackground);
		}

		/// <summary>
		/// Two arrow polygons are built, one on each half-chord (mode false, then true). One end is
		/// kept from each, and the two are joined by a pair of arcs so the arrow bends; the fields
		/// left by mode true are the ones used afterwards.
		/// </summary>
		private void DrawArrow(IDrawingContext context)
		{
			RecalcMathFields(false);
			Vector2D[] poly1 = GetArrow(false);
			RecalcMathFields(true);
			Vector2D[] poly2 = GetArrow(false);
			int length = poly1.Length;
			int arrowFinishIndex;
			int arrowFinishIndex2;
			// Forward takes indices 1..5 of poly1, the head at cap, and Backward takes 6 and 0,
			// the tail at cap, whose head then comes from poly2; DoubleSide takes 8..2, the cap
			// head.
			if (Kind == EllipseCycleKind.Backward)
			{
				arrowFinishIndex = length - 1;
				arrowFinishIndex2 = 0;
			}
			else if (Kind == EllipseCycleKind.DoubleSide)
			{
				arrowFinishIndex = length - 2;
				arrowFinishIndex2 = 2;
			}
			else
			{
				arrowFinishIndex = 1;
				arrowFinishIndex2 = 5;
			}
			// finish2 and finish are the neighbours just outside poly1's section, wrapping by
			// length; for Forward with 7 points, 5 gives 6 and 1 gives 0.
			int finish2 = (arrowFinishIndex2 + 1) % length;
			int finish = (arrowFinishIndex + length - 1) % length;
			DrawingPathGeometry geometry = new DrawingPathGeometry(poly1[arrowFinishIndex], true, true);
			int good = arrowFinishIndex;
			// The walk adds points with wrap-around until it reaches the end index, and the break
			// is what ends it.
			while (arrowFinishIndex != arrowFinishIndex2)
			{
				good = (good + 1) % length;
				geometry.AddLine(poly1[good]);
				if (good == arrowFinishIndex2)
					break;
			}
			// The arc flag passed to both arcs below is set only for a single part.
			bool isBool = (Count == 1);
			double arrowFinishX = ArrowWidth;
			double angle1 = GeometryUtilities.ConvertToDegrees(GeometryUtilities.GetAngleBy3Points(poly1[arrowFinishIndex2], center, poly2[finish2]));
			double arrowRadius = radius * 0.8;
			double angle2 = GeometryUtilities.ConvertToDegrees(GeometryUtilities.GetAngleBy3Points(poly2[finish], center, poly1[arrowFinishIndex]));
			// The inner arc's radius is smaller than the outer one (0.8 of radius) by the arrow
			// width, but never below 1; the two radii are swapped for DoubleSide and Backward.
			double arrowFinishX2 = Math.Max(arrowRadius - arrowFinishX, 1);
			if (Kind == EllipseCycleKind.DoubleSide || Kind == EllipseCycleKind.Backward)
			{
				double temp = arrowRadius;
				arrowRadius = arrowFinishX2;
				arrowFinishX2 = temp;
			}
			geometry.AddArc(new Vector2D(arrowRadius, arrowRadius), angle1, isBool, DrawingSweepDirection.Counterclockwise, poly2[finish2]);
			int n = finish2;
			while (finish2 != finish)
			{
				n = (n + 1) % length;
				geometry.AddLine(poly2[n]);
				if (n == finish)
					break;
			}
			// The closing arc returns to the first point of poly1's section, closing the outline.
			geometry.AddArc(new Vector2D(arrowFinishX2, arrowFinishX2), angle2, isBool, DrawingSweepDirection.Clockwise, poly1[arrowFinishIndex]);
			this.DrawGeometry(context, geometry);
		}

		#endregion
	}
}
