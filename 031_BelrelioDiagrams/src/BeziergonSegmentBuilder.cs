/*
 * Converts the segments of a drawing path into points of a Beziergon, with each segment becoming
 * one cubic span. BuildSegment wraps the target in a builder and lets the segment call back into
 * the matching Build method. Each Build method sets the outgoing control displacement of the
 * Beziergon's current last point, then appends a new Independent point that carries the incoming
 * displacement. The Beziergon must already hold at least one point, because every method starts
 * from Points.Last().
 */
using System;
using System.Linq;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
	/// <summary>
	/// Represents a <see cref="Beziergon"/> builder from <see cref="DrawingSegment"/>
	/// </summary>
	public class BeziergonSegmentBuilder : DrawingSegmentBuilder
	{
		private readonly Beziergon beziergon;

		#region Methods

		/// <summary>
		/// Builds the <see cref="Beziergon"/> from <see cref="DrawingSegment"/>
		/// </summary>
		public static void BuildSegment(Beziergon beziergon, DrawingSegment segment)
		{
			BeziergonSegmentBuilder b = new BeziergonSegmentBuilder(beziergon);
			segment.Build(b);
		}

		/// <summary>
		/// Initializes a new instance of <see cref="BeziergonSegmentBuilder"/> class
		/// </summary>
		/// <param name="beziergon"></param>
		public BeziergonSegmentBuilder(Beziergon beziergon)
		{
			this.beziergon = beziergon;
		}

		public override void BuildArc(DrawingArcSegment arcSegment)
		{
			Vector2D start = beziergon.Points.Last().Position;
            // Despite its name, this is the vector from start to end; a zero-length arc or a Size
            // with near-zero area adds nothing.
            Vector2D center = arcSegment.EndPoint - start;
            if (center.Length < 1e-9 || arcSegment.Size.X * arcSegment.Size.Y < 1e-9)
                return;
			AffineTransform tr = DrawingUtilities.BuildTransformToCanonicalEllipse(start, arcSegment);
            double a = arcSegment.Size.X, b = arcSegment.Size.Y;
            Vector2D canonicalStart = tr.Apply(start);
            Vector2D canonicalEnd = tr.Apply(arcSegment.EndPoint);
            // Dividing the canonical coordinates by the semi-axes a and b gives the parametric
            // angles of both ends on the ellipse.
            double start1 = new Vector2D(canonicalStart.X / a, canonicalStart.Y / b).Angle;
            double end1 = new Vector2D(canonicalEnd.X / a, canonicalEnd.Y / b).Angle;
            // A large arc is split at its parametric midpoint into two non-large arcs, which are
            // drawn recursively; the span is forced to be at least π, and the sweep direction
            // decides on which side of start1 the midpoint lies.
            if (arcSegment.IsLargeArc)
            {
                double temp = Math.Abs(start1 - end1);
                if (temp < Math.PI)
                    temp = 2 * Math.PI - temp;
                double middle = start1 + (arcSegment.SweepDirection == DrawingSweepDirection.Clockwise ? temp / 2 : -temp / 2);
                // The midpoint is built in the canonical frame and mapped back through the inverse
                // transform.
                Vector2D pointMiddle = tr.Inverse().Apply(new Vector2D(a * Math.Cos(middle), b * Math.Sin(middle)));
                BuildArc(new DrawingArcSegment(arcSegment.Size, arcSegment.RotationAngle, false, arcSegment.SweepDirection, pointMiddle));
                BuildArc(new DrawingArcSegment(arcSegment.Size, arcSegment.RotationAngle, false, arcSegment.SweepDirection, arcSegment.EndPoint));
                return;
            }
            double teta = GeometryUtilities.ConvertToRadians(arcSegment.RotationAngle);
            double t = Math.Tan((end1 - start1) / 2);
            // d scales the ellipse tangents into control-arm lengths for a one-span cubic
            // approximation; for a quarter turn (end1-start1=π/2), t=1 and d=(√7-1)/3≈0.549.
            double d = Math.Sin(end1 - start1) * (Math.Sqrt(4 + 3 * t * t) - 1) / 3;
            // This is the derivative of the ellipse rotated by teta at parametric angle eta, used
            // as the tangent direction at each end.
            Func<double, Vector2D> tangent = eta => new Vector2D(-a * Math.Cos(teta) * Math.Sin(eta) - b * Math.Sin(teta) * Math.Cos(eta),
                                                                 -a * Math.Sin(teta) * Math.Sin(eta) + b * Math.Cos(teta) * Math.Cos(eta));
            Vector2D pointStart = start;
            Vector2D pointEnd = arcSegment.EndPoint;
            Vector2D controlStart = pointStart + d * tangent(start1);
            Vector2D controlEnd = pointEnd - d * tangent(end1);

            int c = beziergon.Points.Count;
            // The previous last point gets the outgoing control displacement, so the new span
            // starts with the arc's tangent.
            beziergon.Points[c - 1].NextControlPointDisplacement = controlStart - start;

            beziergon.Points.Add(new BeziergonPoint()
                                     {
                                         Position = pointEnd,
                                         PreviousControlPointDisplacement = controlEnd - pointEnd,
                                         Mode = BeziergonPointMode.Independent
                                     });
		}
        public override void BuildLine(DrawingLineSegment lineSegment)
        {
        	BeziergonPoint p = beziergon.Points.Last();
            // Control points a third of the way along from each end make the cubic trace the
            // straight line exactly.
            p.NextControlPointDisplacement = (lineSegment.EndPoint - p.Position) / 3;
			beziergon.Points.Add(new BeziergonPoint()
				                     {
				                     	Position = lineSegment.EndPoint,
				                     	PreviousControlPointDisplacement = (p.Position - lineSegment.EndPoint) / 3,
				                     	Mode = BeziergonPointMode.Independent
				                     });
        }

        public override void BuildQuadraticBezier(DrawingQuadraticBezierSegment quadraticBezierSegment)
        {
        	BeziergonPoint p = beziergon.Points.Last();
            // Moving the quadratic control point two thirds of the way from each end gives the
            // equivalent cubic.
            p.NextControlPointDisplacement = (quadraticBezierSegment.ControlPoint - p.Position) * 2 / 3;
			beziergon.Points.Add(new BeziergonPoint()
									 {
										 Position = quadraticBezierSegment.EndPoint,
										 PreviousControlPointDisplacement = (quadraticBezierSegment.ControlPoint - quadraticBezierSegment.EndPoint) * 2 / 3,
										 Mode = BeziergonPointMode.Independent
									 });
        }
        public override void BuildCubicBezier(DrawingCubicBezierSegment cubicBezierSegment)
        {
        	BeziergonPoint p = beziergon.Points.Last();
            // Cubic control points carry over directly and are stored as displacements from their
            // own end points.
            p.NextControlPointDisplacement = cubicBezierSegment.ControlPoint1 - p.Position;
			beziergon.Points.Add(new BeziergonPoint()
									 {
										 Position = cubicBezierSegment.EndPoint,
										 PreviousControlPointDisplacement = cubicBezierSegment.ControlPoint2 - cubicBezierSegment.EndPoint,
										 Mode = BeziergonPointMode.Independent
									 });
        }
		#endregion
	}
}
