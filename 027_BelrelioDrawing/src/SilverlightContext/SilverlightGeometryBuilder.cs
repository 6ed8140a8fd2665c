/*
 * Converts a DrawingGeometry tree into Silverlight Geometry objects. BuildGeometry gives the
 * geometry a fresh builder, and the geometry's Build call lands in one of the overrides. That
 * override stores its result in builtGeometry, which BuildGeometry then returns. Path segments are
 * converted by SilverlightSegmentBuilder, and groups recurse through BuildGeometry so that each
 * child gets its own builder.
 */
#region Using Directives

using System.Windows.Media;
#endregion

namespace Belrelio.Drawing.SilverlightContext {
	public class SilverlightGeometryBuilder : DrawingGeometryBuilder {
		private Geometry builtGeometry;

		/// <summary>
		/// Returns null if Build reaches none of the overrides, since builtGeometry is never set
		/// then.
		/// </summary>
		public static Geometry BuildGeometry(DrawingGeometry geometry) {
			SilverlightGeometryBuilder builder = new SilverlightGeometryBuilder();
			geometry.Build(builder);
			return builder.builtGeometry;
		}

		#region Implementation of DrawingGeometryBuilder

		public override void BuildEllipseGeometry(DrawingEllipseGeometry ellipseGeometry) {
			// Turns the bounding box into a center and radii: Location (10,20) with Size (40,10)
			// gives center (30,25), RadiusX 20 and RadiusY 5.
			builtGeometry = new EllipseGeometry {
				Center = ellipseGeometry.Location + ellipseGeometry.Size / 2,
				RadiusX = ellipseGeometry.Size.X / 2,
				RadiusY = ellipseGeometry.Size.Y / 2
			};
		}

		public override void BuildRectangleGeometry(DrawingRectangleGeometry rectangleGeometry) {
			// The single CornerRadius rounds both axes alike.
			builtGeometry = new RectangleGeometry {
				Rect = new System.Windows.Rect(rectangleGeometry.Location.X, rectangleGeometry.Location.Y, rectangleGeometry.Size.X, rectangleGeometry.Size.Y),
				RadiusX = rectangleGeometry.CornerRadius,
				RadiusY = rectangleGeometry.CornerRadius
			};
		}

		public override void BuildPathGeometry(DrawingPathGeometry pathGeometry) {
			PathSegmentCollection segmentCollection = new PathSegmentCollection();
			foreach(DrawingSegment segment in pathGeometry.Segments)
				segmentCollection.Add(SilverlightSegmentBuilder.BuildSegment(segment));

			// All segments go into one PathFigure that starts at StartPoint.
			builtGeometry = new PathGeometry {
				Figures = new PathFigureCollection { new PathFigure {
				                                                                StartPoint = pathGeometry.StartPoint,
				                                                                IsClosed = pathGeometry.IsClosed,
				                                                                IsFilled = pathGeometry.IsFilled,
				                                                                Segments = segmentCollection
				                                                        }
				}
			};
		}

		public override void BuildLineGeomtry(DrawingLineGeometry lineGeometry) {
			builtGeometry = new LineGeometry {
				StartPoint = lineGeometry.StartPoint,
				EndPoint = lineGeometry.EndPoint
			};
		}

		public override void BuildGeomtryGroup(DrawingGeometryGroup geometryGroup) {
			GeometryGroup group = new GeometryGroup {FillRule = TranslateFillRule(geometryGroup.FillRule)};
			// Each child uses a new builder, so this builder's own builtGeometry is only set once
			// the whole group is done.
			foreach(DrawingGeometry geometry in geometryGroup.SubGeometrys)
				group.Children.Add(BuildGeometry(geometry));
			builtGeometry = group;
		}

		#endregion

		public FillRule TranslateFillRule(DrawingFillRule drawingFillRule) {
			return drawingFillRule == DrawingFillRule.NonZeroFillRule ? FillRule.Nonzero : FillRule.EvenOdd;
		}
	}
}
