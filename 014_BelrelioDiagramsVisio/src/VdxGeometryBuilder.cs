using System;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.Visio {
	/// <summary>
	/// Writes a drawing geometry as Geom sections of the current shape: one section per figure
	/// (the reader starts a new path at each MoveTo), with MoveTo, LineTo, EllipticalArcTo and
	/// NURBSTo rows (Bezier curves become NURBS of degree 3).
	/// </summary>
	public class VdxGeometryBuilder : DrawingGeometryBuilderBase {
		private readonly VdxSegmentWriter writer;
		private int geomIx;

		private VdxGeometryBuilder(VdxSegmentWriter writer, int geomIx) {
			this.writer = writer;
			this.geomIx = geomIx;
		}

		/// <summary>
		/// Returns the next free section index.
		/// </summary>
		public static int BuildGeometry(VdxSegmentWriter writer, DrawingGeometry geometry, int geomIx) {
			var builder = new VdxGeometryBuilder(writer, geomIx);
			geometry.Build(builder);
			return builder.geomIx;
		}

		public override void BuildGeometryGroup(DrawingGeometryGroup geometryGroup) {
			foreach (var geometry in geometryGroup.SubGeometrys) {
				geometry.Build(this);
			}
		}

		public override void BuildPathGeometry(DrawingPathGeometry pathGeometry) {
			using (writer.ContainerIx("Geom", geomIx++)) {
				writer.WriteElement("NoFill", pathGeometry.IsFilled ? 0 : 1);
				writer.WriteElement("NoLine", 0);
				writer.WriteElement("NoShow", 0);
				writer.WriteElement("NoSnap", 0);

				var segmentBuilder = new VdxSegmentBuilder(writer, pathGeometry.StartPoint);
				using (writer.ContainerIx("MoveTo", segmentBuilder.NextRowIx())) {
					writer.WriteVector("X", "Y", pathGeometry.StartPoint, string.Empty);
				}
				foreach (var segment in pathGeometry.Segments) {
					segment.Build(segmentBuilder);
				}
				// The closing side is implied by IsClosed; Visio needs it as a row.
				if (pathGeometry.IsClosed && (segmentBuilder.LastPoint - pathGeometry.StartPoint).Length > 1e-9) {
					segmentBuilder.BuildLine(new DrawingLineSegment(pathGeometry.StartPoint));
				}
			}
		}

		/// <summary>
		/// Writes the rows of one figure; points stay in drawing coordinates until the segment
		/// writer converts them.
		/// </summary>
		private class VdxSegmentBuilder : DrawingSegmentBuilder {
			private readonly VdxSegmentWriter writer;
			private int rowIx;

			public VdxSegmentBuilder(VdxSegmentWriter writer, Vector2D startPoint) {
				this.writer = writer;
				LastPoint = startPoint;
			}

			public Vector2D LastPoint { get; private set; }

			public int NextRowIx() {
				return ++rowIx;
			}

			public override void BuildLine(DrawingLineSegment lineSegment) {
				using (writer.ContainerIx("LineTo", NextRowIx())) {
					writer.WriteVector("X", "Y", lineSegment.EndPoint, string.Empty);
				}
				LastPoint = lineSegment.EndPoint;
			}

			public override void BuildQuadraticBezier(DrawingQuadraticBezierSegment quadraticBezierSegment) {
				// The same curve as a cubic: each control point is 2/3 of the way to the quadratic one.
				var control = quadraticBezierSegment.ControlPoint;
				var end = quadraticBezierSegment.EndPoint;
				WriteCubic(LastPoint + (control - LastPoint) * (2.0 / 3.0), end + (control - end) * (2.0 / 3.0), end);
			}

			public override void BuildCubicBezier(DrawingCubicBezierSegment cubicBezierSegment) {
				WriteCubic(cubicBezierSegment.ControlPoint1, cubicBezierSegment.ControlPoint2, cubicBezierSegment.EndPoint);
			}

			/// <summary>
			/// NURBSTo of degree 3 with knots 0, 0, 0, 0, 1 and unit weights: X, Y the end point, A the
			/// knot of the end point, B its weight, C and D knot and weight of the start point, E the
			/// inner control points in absolute coordinates (types 1, 1).
			/// </summary>
			private void WriteCubic(Vector2D control1, Vector2D control2, Vector2D end) {
				var p1 = writer.TransformVector(control1);
				var p2 = writer.TransformVector(control2);
				var nurbs = string.Format("NURBS(1, 3, 1, 1, {0}, {1}, 0, 1, {2}, {3}, 0, 1)",
					VdxWriter.FormatDouble(p1.X), VdxWriter.FormatDouble(p1.Y), VdxWriter.FormatDouble(p2.X), VdxWriter.FormatDouble(p2.Y));

				using (writer.ContainerIx("NURBSTo", NextRowIx())) {
					writer.WriteVector("X", "Y", end, string.Empty);
					writer.WriteElement("A", 0);
					writer.WriteElement("B", 1);
					writer.WriteElement("C", 0);
					writer.WriteElement("D", 1);
					writer.Xml.WriteStartElement("E");
					writer.WriteAttribute("F", nurbs);
					writer.Xml.WriteString(nurbs);
					writer.Xml.WriteEndElement();
				}
				LastPoint = end;
			}

			/// <summary>
			/// EllipticalArcTo: X, Y the end point, A, B a point on the arc (its middle), C the angle
			/// of the ellipse's first axis in radians and D the ratio of that axis to the other,
			/// all in Visio coordinates. A degenerate arc is written as a line.
			/// </summary>
			public override void BuildArc(DrawingArcSegment arcSegment) {
				var start = LastPoint;
				var end = arcSegment.EndPoint;
				if ((end - start).Length < 1e-9) {
					return;
				}
				double rx = Math.Abs(arcSegment.Size.X);
				double ry = Math.Abs(arcSegment.Size.Y);
				if (rx < 1e-9 || ry < 1e-9) {
					BuildLine(new DrawingLineSegment(end));
					return;
				}

				double phi = GeometryUtilities.ConvertToRadians(arcSegment.RotationAngle);
				double cos = Math.Cos(phi);
				double sin = Math.Sin(phi);

				// Centre from the endpoint form of the arc (as in SVG): work in the ellipse's own axes.
				var half = (start - end) / 2;
				double x1 = cos * half.X + sin * half.Y;
				double y1 = -sin * half.X + cos * half.Y;
				// Radii too small to reach the end point are scaled up just enough.
				double lambda = (x1 * x1) / (rx * rx) + (y1 * y1) / (ry * ry);
				if (lambda > 1) {
					rx *= Math.Sqrt(lambda);
					ry *= Math.Sqrt(lambda);
				}
				bool sweep = arcSegment.SweepDirection == DrawingSweepDirection.Clockwise;
				double numerator = rx * rx * ry * ry - rx * rx * y1 * y1 - ry * ry * x1 * x1;
				double denominator = rx * rx * y1 * y1 + ry * ry * x1 * x1;
				double coefficient = Math.Sqrt(Math.Max(0, numerator / denominator)) * (arcSegment.IsLargeArc == sweep ? -1 : 1);
				double cx1 = coefficient * rx * y1 / ry;
				double cy1 = -coefficient * ry * x1 / rx;
				var centre = new Vector2D(cos * cx1 - sin * cy1, sin * cx1 + cos * cy1) + (start + end) / 2;

				double theta1 = Math.Atan2((y1 - cy1) / ry, (x1 - cx1) / rx);
				double theta2 = Math.Atan2((-y1 - cy1) / ry, (-x1 - cx1) / rx);
				double delta = theta2 - theta1;
				if (sweep && delta < 0) {
					delta += 2 * Math.PI;
				} else if (!sweep && delta > 0) {
					delta -= 2 * Math.PI;
				}
				double thetaMiddle = theta1 + delta / 2;
				Func<double, double, Vector2D> onEllipse = (u, v) => centre + new Vector2D(cos * u - sin * v, sin * u + cos * v);
				var middle = onEllipse(rx * Math.Cos(thetaMiddle), ry * Math.Sin(thetaMiddle));

				// The ellipse's axes as they come out in Visio coordinates: the images of its two
				// half-axes are conjugate; the singular values of that matrix give the new axes.
				var origin = writer.TransformVector(centre);
				var a1 = writer.TransformVector(onEllipse(rx, 0)) - origin;
				var a2 = writer.TransformVector(onEllipse(0, ry)) - origin;
				double p = a1.X * a1.X + a2.X * a2.X;
				double q = a1.X * a1.Y + a2.X * a2.Y;
				double r = a1.Y * a1.Y + a2.Y * a2.Y;
				double mean = (p + r) / 2;
				double spread = Math.Sqrt((p - r) * (p - r) / 4 + q * q);
				double major = Math.Sqrt(mean + spread);
				double minor = Math.Sqrt(Math.Max(0, mean - spread));
				if (minor < 1e-12) {
					BuildLine(new DrawingLineSegment(end));
					return;
				}
				double angle = 0.5 * Math.Atan2(2 * q, p - r);

				using (writer.ContainerIx("EllipticalArcTo", NextRowIx())) {
					writer.WriteVector("X", "Y", end, string.Empty);
					writer.WriteVector("A", "B", middle, string.Empty);
					writer.WriteElement("C", angle);
					writer.WriteElement("D", major / minor);
				}
				LastPoint = end;
			}
		}
	}
}
