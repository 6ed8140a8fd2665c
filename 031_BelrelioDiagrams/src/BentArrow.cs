/*
 * Builds and draws a thick arrow bent through one control point, with a head at the end and, when
 * DoubleSided is set, a second head at the start. ControlPoint is stored relative to the start–end
 * axis, so the bend follows the endpoints when they move. ActualControlPoint converts it to
 * drawing coordinates, and RoundControlPoint adjusts it so a curved body passes through that
 * point. CalculatePoints turns these properties into an outline that is cached in points. The
 * bounding box, the polygon drawing and the curved geometry all reuse that cache, and
 * OnPropertyChanged discards it whenever a shape property changes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Belrelio.Drawing;
using Belrelio.Serialization;
using System;

namespace Belrelio.Diagrams
{
	/// <summary>
	/// Arrow that has one middle point that can be moved further from base rectangle. Can be bent by user.
	/// </summary>
    [StoredClass("Diagrams.BentArrow")]
	public class BentArrow : ArrowBase
	{
		public static readonly AutomatedPropertyKey HeadAnglePropertyKey = new AutomatedPropertyKey();
		public static readonly AutomatedPropertyKey ArrowWidthPropertyKey = new AutomatedPropertyKey();
        public static readonly AutomatedPropertyKey HeadLengthPropertyKey = new AutomatedPropertyKey();
        public static readonly AutomatedPropertyKey ControlPointPropertyKey = new AutomatedPropertyKey();
        public static readonly AutomatedPropertyKey DoubleSidedPropertyKey = new AutomatedPropertyKey();
        public static readonly AutomatedPropertyKey IsConstrictionPropertyKey = new AutomatedPropertyKey();
        public static readonly AutomatedPropertyKey IsRoundPropertyKey = new AutomatedPropertyKey();
        
		[AutomatedProperty(DefaultValue = Math.PI / 4, IsNotNull = true)]
		[UpdatesVisuals]
		public double HeadAngle
		{
			get { return (double)GetValue(HeadAnglePropertyKey); }
			set { SetValue(HeadAnglePropertyKey, value); }
		}

		/// <summary>
		/// Head angle folded into the range 0 to π/2, so both the getter and the setter work only
		/// with that normalized value.
		/// </summary>
		public double ActualHeadAngle
		{
			get { return GetNormalHeadAngle(HeadAngle); }
			set { HeadAngle = GetNormalHeadAngle(value); }
		}

		[AutomatedProperty(DefaultValue = 10d, IsNotNull = true)]
		[UpdatesVisuals]
		public double ArrowWidth
		{
			get { return (double)GetValue(ArrowWidthPropertyKey); }
			set { SetValue(ArrowWidthPropertyKey, value); }
		}

		[AutomatedProperty(DefaultValue = 20d, IsNotNull = true)]
		[UpdatesVisuals]
		public double HeadLength
		{
			get { return (double)GetValue(HeadLengthPropertyKey); }
			set { SetValue(HeadLengthPropertyKey, value); }
		}

		/// <summary>
		/// Stored in axis units: X runs along StartPoint→EndPoint and Y along that axis turned by
		/// π/2, both scaled by the axis length, so (0.5, 0) is the midpoint of the segment.
		/// </summary>
		[AutomatedProperty(IsNotNull = true)]
		[UpdatesVisuals]
        public Vector2D ControlPoint
		{
			get { return (Vector2D)GetValue(ControlPointPropertyKey); }
			set { SetValue(ControlPointPropertyKey, value); }
		}

		public Vector2D ActualControlPoint
		{
			get
			{
				// With coincident endpoints there are no axes, so the bend collapses onto
				// StartPoint.
				if ((EndPoint - StartPoint).Length < GeometryUtilities.Epsilon)
				{
					return StartPoint;
				}

				// Example: start (0,0), end (10,0) and ControlPoint (0.5, 0.2) give 5 units along
				// the axis plus 0.2 × 10 = 2 units along the perpendicular.
				var actualControlPoint = ControlPoint;
				var axeX = EndPoint - StartPoint;
				var axeY = axeX.Rotate(System.Math.PI / 2);
				return StartPoint + axeX * actualControlPoint.X + axeY * actualControlPoint.Y;
			}
			set
			{
				var axeX = EndPoint - StartPoint;
				var axeY = axeX.Rotate(System.Math.PI / 2);
				// For coincident endpoints the value is ignored and ControlPoint keeps its old
				// value.
				if (axeX.Length < GeometryUtilities.Epsilon)
				{
					return;
				}
				// Converts the point back into a parameter along each axis, the inverse of the
				// getter.
				var xParam = GeometryUtilities.GetParamOfPointOnLine(StartPoint, EndPoint, value);
				var yParam = GeometryUtilities.GetParamOfPointOnLine(StartPoint, StartPoint + axeY, value);
				ControlPoint = new Vector2D(xParam, yParam);
			}
		}

		public Vector2D RoundControlPoint
		{
			get
			{
				if ((EndPoint - StartPoint).Length < GeometryUtilities.Epsilon)
				{
					return StartPoint;
				}
				// rectSide is how far the head reaches back along the shaft, HeadLength ·
				// cos(angle): about 14.1 for the defaults 20 and π/4.
				double rectSide = HeadLength * System.Math.Cos(ActualHeadAngle);
				var arrowStart = StartPoint + (ActualControlPoint - StartPoint).GetReScaleVector(rectSide);
				var arrowEnd = EndPoint + (ActualControlPoint - EndPoint).GetReScaleVector(rectSide);

				// A quadratic Bezier from A to B with control Q passes (A + 2Q + B) / 4 halfway,
				// so Q = 2C − A/2 − B/2 makes the curved body pass through the bend point C, with
				// A and B taken where the heads meet the legs.
				return ActualControlPoint * 2 - arrowStart / 2 - arrowEnd / 2;
			}
		}

		public Vector2D GeneralControlPoint
		{
			get
			{
				if (IsRound)
				{
					return RoundControlPoint;
				}

				return ActualControlPoint;
			}
		}

		[AutomatedProperty(DefaultValue = false, IsNotNull = true)]
		[UpdatesVisuals]
		public bool DoubleSided
		{
			get { return (bool)GetValue(DoubleSidedPropertyKey); }
			set { SetValue(DoubleSidedPropertyKey, value); }
		}

		[AutomatedProperty(DefaultValue = false, IsNotNull = true)]
		[UpdatesVisuals]
		public bool IsConstriction
		{
			get { return (bool)GetValue(IsConstrictionPropertyKey); }
			set { SetValue(IsConstrictionPropertyKey, value); }
		}

		[AutomatedProperty(DefaultValue = false, IsNotNull = true)]
		[UpdatesVisuals]
		public bool IsRound
		{
			get { return (bool)GetValue(IsRoundPropertyKey); }
			set { SetValue(IsRoundPropertyKey, value); }
		}

		/// <summary>
		/// asin(sin a) brings any angle into −π/2..π/2 and Abs drops the sign; for example, 3π/4
		/// and −π/4 both give π/4.
		/// </summary>
		private static double GetNormalHeadAngle(double angle)
		{
			return System.Math.Abs(System.Math.Asin(System.Math.Sin(angle)));
		}

		private void InvalidatePoints()
		{
			points = null;
		}

		/// <summary>
		/// dir is normalized first, so only its direction matters; the result lies lenght away from
		/// point after rotating by angle.
		/// </summary>
		public static Vector2D GetHead1(Vector2D point, Vector2D dir, double angle, double lenght)
		{
			return point + dir.GetNormalized().Rotate(angle) * lenght;
		}

		/// <summary>
		/// Point where one edge of the shaft meets the base of the head: p2 is the foot of head1 on
		/// the shaft, and the result lies width / 2 from p2 toward head1. With length 20, angle π/4
		/// and width 10, p2 is 14.1 along dir and the result is 5 to the side.
		/// </summary>
		public static Vector2D GetHead2(Vector2D point, Vector2D dir, double angle, double lenght, double width)
		{
			Vector2D head1 = point + dir.GetNormalized().Rotate(angle) * lenght;
			Vector2D p2 = point + dir.GetNormalized() * lenght * System.Math.Cos(angle);
			return p2 + (head1 - p2).GetNormalized() * width / 2;
		}

		private IList<Vector2D> points;

		private IList<Vector2D> CalculatePoints()
		{
			var control = GeneralControlPoint;
			var startVector = control - StartPoint;
			var endVector = control - EndPoint;
			var startLenght = startVector.Length;
			var endLenght = endVector.Length;
			var width = ArrowWidth;
			var halfWidth = width / 2;
			// Divides StartPoint→EndPoint in the ratio of the two leg lengths, so legs of 3 and 1
			// put it three quarters of the way; the midpoint fallback avoids a division by zero
			// when all three points coincide.
			var middlePoint = (startLenght + endLenght > GeometryUtilities.Epsilon)
				? StartPoint + (EndPoint - StartPoint) * startLenght / (startLenght + endLenght)
				: (StartPoint + EndPoint) / 2;

			var angleBy3P = GeometryUtilities.GetAngleBy3Points(StartPoint, control, EndPoint);
			var angleHi = System.Math.PI - angleBy3P;
			var angleBy3PHalf = angleBy3P - System.Math.PI / 2;
			// Miter distance from the bend to the outline corners: with θ from GetAngleBy3Points
			// between 0 and π, the formula reduces to halfWidth / sin(θ/2), for example 5 · √2 ≈
			// 7.07 for θ = π/2. For a straight arrow (θ = π) it becomes 0 / 0, and the cosine
			// check replaces it with halfWidth.
			var cornerOffset = System.Math.Abs(System.Math.Cos(angleBy3PHalf)) > GeometryUtilities.Epsilon
				? halfWidth * System.Math.Sqrt(2 * (1 - System.Math.Cos(angleHi))) / System.Math.Cos(angleBy3PHalf)
				: halfWidth;

			// The orientation sign keeps point1 and point2 on the same sides of the body whichever
			// way the arrow bends; a value of 0 leaves the offset unchanged.
			var pointOrientation = GeometryUtilities.GetAngleOrientation(StartPoint, control, EndPoint);
			if (pointOrientation != 0)
			{
				cornerOffset = cornerOffset * pointOrientation;
			}

			// The two corners lie on the line from middlePoint through the bend, one on each side
			// of it.
			var difVecCMiddle = (control - middlePoint).GetNormalized() * cornerOffset;
			var point1 = control - difVecCMiddle;
			var point2 = control + difVecCMiddle;
			List<Vector2D> result;

			if (!DoubleSided)
			{
				// Point order matters because GetRoundGeometry picks Bezier controls and end
				// points by index: point2 is at 1 and point1 at 7 here, and they are at 3 and 9 in
				// the double-sided list. IsConstriction replaces both tail corners with
				// StartPoint, pinching the tail to a point.
				result = new List<Vector2D>
					{
						IsConstriction ? StartPoint : GetHead1(StartPoint, startVector, -System.Math.PI / 2, halfWidth),
						point2,
						GetHead2(EndPoint, endVector, ActualHeadAngle, HeadLength, width),
						GetHead1(EndPoint, endVector, ActualHeadAngle, HeadLength),
						EndPoint,
						GetHead1(EndPoint, endVector, -ActualHeadAngle, HeadLength),
						GetHead2(EndPoint, endVector, -ActualHeadAngle, HeadLength, width),
						point1,
						IsConstriction ? StartPoint : GetHead1(StartPoint, startVector, System.Math.PI / 2, halfWidth)
					};
			}
			else
			{
				result = new List<Vector2D>
					{
						StartPoint,
						GetHead1(StartPoint, startVector, -ActualHeadAngle, HeadLength),
						GetHead2(StartPoint, startVector, -ActualHeadAngle, HeadLength, width),
						point2,
						GetHead2(EndPoint, endVector, ActualHeadAngle, HeadLength, width),
						GetHead1(EndPoint, endVector, ActualHeadAngle, HeadLength),
						EndPoint,
						GetHead1(EndPoint, endVector, -ActualHeadAngle, HeadLength),
						GetHead2(EndPoint, endVector, -ActualHeadAngle, HeadLength, width),
						point1,
						GetHead2(StartPoint, startVector, ActualHeadAngle, HeadLength, width),
						GetHead1(StartPoint, startVector, ActualHeadAngle, HeadLength)
					};
            }

            // Set as a side effect, so MiddlePoint is refreshed only when the outline is
            // recalculated, on the first bounding-box or draw call after an invalidation.
            MiddlePoint = ActualControlPoint + (control - point1) / 2;

		    return result;
		}

        /// <summary>
        /// Rebuilds the cache lazily after InvalidatePoints has cleared it.
        /// </summary>
        private IList<Vector2D> GetPoints()
		{
			if (points == null)
			{
                points = CalculatePoints();
			}
			return points;
		}

		/// <summary>
		/// The box covers every outline point, and in round mode these include the Bezier controls.
		/// A quadratic curve stays inside the triangle of its points, so the curves are covered
		/// too.
		/// </summary>
		public override Rectangle2D GetBoundingBox()
		{
			return GeometryUtilities.CalculateBounds(GetPoints());
		}

        /// <summary>
        /// In the round outline the two long sides become quadratic curves through the corner
        /// points, while the heads remain straight polylines.
        /// </summary>
        private DrawingGeometry GetRoundGeometry()
        {
			var pts = GetPoints();
            var result = new DrawingPathGeometry(pts[0]);
            if (!DoubleSided)
            {
				result.AddQuadraticBezier(pts[1], pts[2]);
                result.AddPolyLine(pts[3], pts[4], pts[5], pts[6]);
				result.AddQuadraticBezier(pts[7], pts[8]);
            }
			else
            {
				result.AddPolyLine(pts[1], pts[2]);
				result.AddQuadraticBezier(pts[3], pts[4]);
				result.AddPolyLine(pts[5], pts[6], pts[7], pts[8]);
				result.AddQuadraticBezier(pts[9], pts[10]);
				result.AddLine(pts[11]);
            }
			return result;
        }

		protected override void DrawContent(IDrawingContext context)
		{
			if (!IsRound)
			{
                this.DrawPolygon(context, GetPoints());
			}
			else
			{
				this.DrawGeometry(context, GetRoundGeometry());
			}
            // Text is anchored at the bend point itself, not at the rounded control point.
            DrawText(context, ActualControlPoint);
		}

        /// <summary>
        /// Each listed name changes the outline, so the cached points are dropped before the base
        /// notification; a shape property left out of this list would leave a stale outline.
        /// </summary>
        protected override void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            if (args.PropertyName == "StartPoint" ||
                args.PropertyName == "EndPoint" ||
                args.PropertyName == "HeadAngle" ||
                args.PropertyName == "HeadLength" ||
                args.PropertyName == "ControlPoint" ||
                args.PropertyName == "ArrowWidth" ||
                args.PropertyName == "DoubleSided" ||
                args.PropertyName == "IsConstriction" ||
                args.PropertyName == "IsRound")
            {
                InvalidatePoints();
            }
            base.OnPropertyChanged(args);
        }
	}
}
