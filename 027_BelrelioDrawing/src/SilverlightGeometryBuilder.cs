/*
 * Converts the library's DrawingGeometry tree into System.Windows.Media geometry. BuildGeometry
 * makes a fresh builder and calls geometry.Build on it, which dispatches to one of the Build
 * overrides. That override stores its result in builtGeometry, and BuildGeometry returns that
 * value. Groups recurse through BuildGeometry for each child. Each path becomes a single
 * PathFigure whose segments are converted one at a time by SilverlightSegmentBuilder.
 */
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows;
using System.IO;
using Belrelio;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Silverlight geometry builder.
    /// </summary>
    public class XamlGeometryBuilder : DrawingGeometryBuilder
    {
        /// <summary>
        /// The built geometry.
        /// </summary>
        private Geometry builtGeometry;

        /// <summary>
        /// Builds the geometry.
        /// </summary>
        /// <returns>The geometry.</returns>
        /// <param name="geometry">Geometry.</param>
        public static Geometry BuildGeometry(DrawingGeometry geometry)
        {
            // Each call uses its own builder, so building a group's children does not overwrite
            // the result that the group itself is building.
            var builder = new XamlGeometryBuilder();
            geometry.Build(builder);
            return builder.builtGeometry;
        }


        #region implemented abstract members of DrawingGeometryBuilder

        /// <summary>
        /// Builds the ellipse geometry.
        /// </summary>
        /// <param name="ellipseGeometry">Ellipse geometry.</param>
        public override void BuildEllipseGeometry(DrawingEllipseGeometry ellipseGeometry)
        {
            // Location is the top-left corner of the bounding box, so the center is Location plus
            // half of Size. A location of (10,20) with a size of (40,30) gives center (30,35),
            // RadiusX 20 and RadiusY 15.
            this.builtGeometry = new EllipseGeometry()
            {
                Center = (ellipseGeometry.Location + (ellipseGeometry.Size / 2)).AsPoint(),
                RadiusX = (ellipseGeometry.Size.X / 2),
                RadiusY = (ellipseGeometry.Size.Y / 2)
            };
        }

        /// <summary>
        /// Builds the rectangle geometry.
        /// </summary>
        /// <param name="rectangleGeometry">Rectangle geometry.</param>
        public override void BuildRectangleGeometry(DrawingRectangleGeometry rectangleGeometry)
        {
            // The single CornerRadius is applied on both axes, so rounded corners are always
            // circular.
            this.builtGeometry = new RectangleGeometry()
            {
                Rect = new Rect(rectangleGeometry.Location.X, rectangleGeometry.Location.Y, rectangleGeometry.Size.X, rectangleGeometry.Size.Y),
                RadiusX = rectangleGeometry.CornerRadius,
                RadiusY = rectangleGeometry.CornerRadius,
            };
        }

        /// <summary>
        /// Builds the path geometry.
        /// </summary>
        /// <param name="pathGeometry">Path geometry.</param>
        public override void BuildPathGeometry(DrawingPathGeometry pathGeometry)
        {
            // Segments are converted and added in their original order, which keeps the drawing
            // order of the path.
            var segments = new PathSegmentCollection();
            foreach (var s in pathGeometry.Segments)
            {
                segments.Add(SilverlightSegmentBuilder.BuildSegment(s));
            }
            this.builtGeometry = new PathGeometry()
            {
                Figures = new PathFigureCollection()
                {
                    new PathFigure()
                    {
                        // The start point, the closed flag and the filled flag are copied onto the
                        // one PathFigure that holds all of the converted segments.
                        StartPoint = pathGeometry.StartPoint.AsPoint(),
                        IsClosed = pathGeometry.IsClosed,
                        IsFilled = pathGeometry.IsFilled,
                        Segments = segments
                    }
                }
            };
        }

        /// <summary>
        /// Builds the line geomtry.
        /// </summary>
        /// <param name="lineGeometry">Line geometry.</param>
        public override void BuildLineGeometry(DrawingLineGeometry lineGeometry)
        {
            this.builtGeometry = new LineGeometry()
            {
                StartPoint = lineGeometry.StartPoint.AsPoint(),
                EndPoint = lineGeometry.EndPoint.AsPoint()
            };
        }

        /// <summary>
        /// Builds the geomtry group.
        /// </summary>
        /// <param name="geometryGroup">Geometry group.</param>
        public override void BuildGeometryGroup(DrawingGeometryGroup geometryGroup)
        {
            // The group's fill rule is mapped first, and then each child is built and added in
            // order.
            var group = new GeometryGroup()
            {
                FillRule = TranslateFillRule(geometryGroup.FillRule)
            };
            foreach (var geometry in geometryGroup.SubGeometrys)
            {
                group.Children.Add(BuildGeometry(geometry));
            }
            this.builtGeometry = group;
        }

        #endregion

        /// <summary>
        /// Translates the fill rule.
        /// </summary>
        /// <returns>The fill rule.</returns>
        /// <param name="drawingFillRule">Drawing fill rule.</param>
        public FillRule TranslateFillRule(DrawingFillRule drawingFillRule)
        {
            // Only EvenOdd maps to FillRule.EvenOdd; every other DrawingFillRule value becomes
            // Nonzero.
            if (drawingFillRule != DrawingFillRule.EvenOdd)
            {
                return FillRule.Nonzero;
            }
            return FillRule.EvenOdd;
        }
    }
}
