using System;
using System.Globalization;
using System.Linq;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.Visio
{
    /// <summary>
    /// A common utils class used by the Visio converter.
    /// </summary>
    public static class VisioUtils
    {
        private static CultureInfo cultureInfo;

        private const double DefaultPageWidth = 1000;
        private const double DefaultPageHeight = 1000;

        /// <summary>
        /// Gets a culture info.
        /// </summary>
        public static CultureInfo CultureInfo
        {
            get
            {
                // Built once and cached with the invariant-like empty culture name and "." as
                // decimal separator, so numbers read from the file parse the same whatever the
                // machine's locale; two threads racing here may each build one, which only costs
                // an extra instance.
                return cultureInfo ?? (cultureInfo = new CultureInfo(string.Empty) { NumberFormat = { NumberDecimalSeparator = "." } });
            }
        }

        /// <summary>
        /// Converts a vertival align.
        /// </summary>
        /// <param name="align">A vertival align.</param>
        /// <returns>A converted vertical align.</returns>
        public static VAlign ConverVerticalAlign(int? align)
        {
            // 0, 1 and 2 map to top, center and bottom; null or any other value falls through to
            // center.
            switch (align)
            {
                case 0:
                    return VAlign.Top;
                case 1:
                    return VAlign.Center;
                case 2:
                    return VAlign.Bottom;
            }

            return VAlign.Center;
        }

        /// <summary>
        /// Converts a horizontal align.
        /// </summary>
        /// <param name="align">A horizontal align.</param>
        /// <returns>A converted horizontal align.</returns>
        public static TextAlign ConvertHorizontalAlign(int? align)
        {
            // 0, 1 and 2 map to left, center and right; null or any other value falls through to
            // center.
            switch (align)
            {
                case 0:
                    return TextAlign.Left;
                case 1:
                    return TextAlign.Center;
                case 2:
                    return TextAlign.Right;
            }

            return TextAlign.Center;
        }

        /// <summary>
        /// Converts margins.
        /// </summary>
        /// <param name="shape">A Visio shape.</param>
        /// <param name="converter">A converter.</param>
        /// <returns>A converted margins.</returns>
        public static Margins ConvertMargins(VisioShape shape, IVisioConverter converter)
        {
            // All four margins must be present; if any one is missing the shape gets no margins at
            // all rather than a partial set.
            if (shape.LeftMargin != null && shape.RightMargin != null && shape.TopMargin != null && shape.BottomMargin != null)
            {
                return converter.ConvertMargins(new Margins(shape.LeftMargin.Value, shape.RightMargin.Value, shape.TopMargin.Value, shape.BottomMargin.Value));
            }

            return Margins.Empty;
        }

        /// <summary>
        /// Converts a scale mode.
        /// </summary>
        /// <param name="resizeMode">A Visio resize mode.</param>
        /// <returns>A converted scale mode.</returns>
        public static PictureScaleMode ConvertScaleMode(int resizeMode)
        {
            // Only mode 1 keeps the aspect ratio; every other value, including 0 and unknown ones,
            // stretches.
            switch (resizeMode)
            {
                default:
                    return PictureScaleMode.Stretch;

                case 1:
                    return PictureScaleMode.Uniform;
            }
        }

        /// <summary>
        /// Applies a fill to an element.
        /// </summary>
        /// <param name="element">An element.</param>
        /// <param name="shape">A Visio shape.</param>
        /// <param name="converter">A converter.</param>
        public static void ApplyFill(RectangleBase element, VisioShape shape, IVisioConverter converter)
        {
            // A shape with no resolvable fill still gets an opaque white fill, so it never ends up
            // transparent by default.
            element.Fill = converter.GetFill(shape) ?? FillPattern.White;
        }

        /// <summary>
        /// Applies a pen to an element.
        /// </summary>
        /// <param name="element">An element.</param>
        /// <param name="shape">A Visio shape.</param>
        /// <param name="document">A Visio document.</param>
        /// <param name="converter">A converter.</param>
        public static void ApplyPen(VisualElement element, VisioShape shape, VisioDocument document, IVisioConverter converter)
        {
            // Falls back to the default black pen when the shape resolves no pen, so stroke, width
            // and pattern are always set together from one source.
            Pen pen = shape.GetPen(document, converter) ?? Pen.DefaultBlackPen;

            element.Stroke = pen.Stroke;
            element.StrokeWidth = pen.StrokeWidth;
            element.StrokePattern = pen.StrokePattern;
        }

        /// <summary>
        /// Applies a text style to an element.
        /// </summary>
        /// <typeparam name="T">Type of the element.</typeparam>
        /// <param name="element">An element.</param>
        /// <param name="shape">A Visio shape.</param>
        /// <param name="document">A Visio document.</param>
        /// <param name="converter">A converter.</param>
        public static void ApplyTextStyle<T>(T element, VisioShape shape, VisioDocument document, IVisioConverter converter)
            where T : ISupportText, ISupportTextFill
        {
            VisioCharacter character = shape.Character;

            // Only the main character row is read; with no character section the element keeps its
            // own font size and text fill.
            if (character != null && character.MainRow != null)
            {
                VisioCharacterRow characterRow = character.MainRow;

                if (characterRow.Size != null)
                {
                    element.FontSize = converter.ConverFontSize(characterRow.Size.Value);
                }

                if (characterRow.Color != null)
                {
                    // The row color is resolved through the document, with black when it cannot be
                    // resolved; no transparency is applied to text.
                    element.TextFill = GetSolidFill(document, characterRow.Color, null, Color.Black);
                }
            }
        }

        /// <summary>
        /// Applies a text align to an element.
        /// </summary>
        /// <param name="element">An element.</param>
        /// <param name="shape">A Visio shape.</param>
        /// <param name="document">A Visio document.</param>
        public static void ApplyTextAlign(TextBlockBase element, VisioShape shape, VisioDocument document)
        {
            int? verticalAlign = shape.VerticalAlign;

            VisioParagraph paragraph = shape.Paragraph;

            // Vertical alignment is always set, defaulting to center when the shape has none,
            // while horizontal alignment is only set when a main paragraph row exists.
            element.VerticalAlignment = VisioUtils.ConverVerticalAlign(verticalAlign);

            if (paragraph != null && paragraph.MainRow != null)
            {
                element.TextAlignment = VisioUtils.ConvertHorizontalAlign(paragraph.MainRow.HorzAlign);
            }
        }

        /// <summary>
        /// Applies a text to an element.
        /// </summary>
        /// <param name="element">An element.</param>
        /// <param name="shape">A Visio shape.</param>
        public static void ApplyText(TextBlockBase element, VisioShape shape)
        {
            // Blank or whitespace-only text leaves the element's existing text untouched;
            // otherwise surrounding whitespace is removed.
            if (!string.IsNullOrWhiteSpace(shape.Text))
            {
                element.Text = shape.Text.Trim();
            }
        }

        /// <summary>
        /// Applies a text to an element.
        /// </summary>
        /// <param name="element">An element.</param>
        /// <param name="shape">A Visio shape.</param>
        public static void ApplyText(TextConnectionBase element, VisioShape shape)
        {
            if (!string.IsNullOrWhiteSpace(shape.Text))
            {
                element.Text = shape.Text.Trim();
            }
        }

        /// <summary>
        /// Applies logical bounds to an element.
        /// </summary>
        /// <param name="element">An element.</param>
        /// <param name="shape">A Visio shape.</param>
        /// <param name="converter">A converter.</param>
        /// <param name="offset">An offset.</param>
        public static void ApplyLogicalBounds(RectangleBase element, VisioShape shape, IVisioConverter converter, Vector2D offset)
        {
            var logicalBounds = shape.GetVisioShapeLogicalBounds(converter, offset);
            element.Location = logicalBounds.Location;
            element.Rotation = logicalBounds.Rotation;
            // Each size component is clamped to at least 1 so zero-width or zero-height shapes,
            // such as straight lines, still produce a usable element.
            element.Size = new Vector2D(Math.Max(1, logicalBounds.Size.X), Math.Max(1, logicalBounds.Size.Y));
        }

        /// <summary>
        /// Applies a starting and an ending points to an element.
        /// </summary>
        /// <param name="element">An element.</param>
        /// <param name="shape">A Visio shape.</param>
        /// <param name="converter">A converter.</param>
        /// <param name="offset">An offset.</param>
        public static void ApplyStartEnd(LineElementBase element, VisioShape shape, IVisioConverter converter, Vector2D offset)
        {
            Vector2D begin = shape.Begin + offset;
            Vector2D end = shape.End + offset;

            // Begin and end are single points, so they are converted with an empty size, unlike
            // shape bounds.
            element.StartPoint = converter.ConvertLocation(begin, Vector2D.Empty);
            element.EndPoint = converter.ConvertLocation(end, Vector2D.Empty);
        }

        /// <summary>
        /// Applies a starting and an ending cups.
        /// </summary>
        /// <param name="element">An element.</param>
        /// <param name="shape">A Visio shape.</param>
        public static void ApplyStartEndCaps(Connection element, VisioShape shape)
        {
            // Any positive arrow number becomes the same arrow cap; the specific arrow style is
            // not kept.
            element.StartCap = shape.BeginArrow > 0 ? LineCap.Arrow4 : LineCap.Empty;
            element.EndCap = shape.EndArrow > 0 ? LineCap.Arrow4 : LineCap.Empty;
        }

        /// <summary>
        /// Applies ports to an element.
        /// </summary>
        /// <param name="element">An element.</param>
        /// <param name="shape">A Visio shape.</param>
        /// <param name="document">A Visio document.</param>
        public static void ApplyPorts(TextBlockBase element, VisioShape shape, VisioDocument document)
        {
            // Existing custom points are cleared first so repeated application does not duplicate
            // ports.
            element.CustomConnectionPoints.Clear();

            foreach (VisioConnection connection in shape.Connections)
            {
                foreach (VisioConnectionPort port in connection.Ports)
                {
                    AddPort(element, port, shape);
                }
            }
        }

        private static void AddPort(TextBlockBase element, VisioConnectionPort port, VisioShape shape)
        {
            // A port without an index gets a random id, which differs on every conversion.
            var customConnectionPoint = new CustomConnectionPoint
            {
                Id = port.Ix != null ? port.Ix.ToString() : Guid.NewGuid().ToString()
            };

            if (port.X != null && port.Y != null && shape.Width != null && shape.Height != null)
            {
                double x = port.X.Value;
                double y = port.Y.Value;
                double width = shape.Width.Value;
                double height = shape.Height.Value;

                // Turns the port offset into a fraction of the shape size with Y flipped, since
                // the file measures Y from the bottom. Example: port (25, 10) on a 100 by 40 shape
                // gives (0.25, 0.75).
                var relative = new Vector2D(x, height - y).DivideComponents(new Vector2D(width, height));

                customConnectionPoint.Position = relative;
            }

            element.CustomConnectionPoints.Add(customConnectionPoint);
        }

        /// <summary>
        /// Applies a shape route style to an element.
        /// </summary>
        /// <param name="element">An element.</param>
        /// <param name="shape">A Visio shape.</param>
        /// <param name="document">A Visio document.</param>
        /// <param name="converter">A converter.</param>
        /// <param name="offset">An offset.</param>
        public static void ApplyShapeRouteStyle(Connection element, VisioShape shape, VisioDocument document, IVisioConverter converter, Vector2D offset)
        {
            // Every route point gets the same page offset and unit conversion as the connector
            // ends.
            Func<Vector2D, Vector2D> convert = v => converter.ConvertLocation(v + offset, Vector2D.Empty);

            if (shape.ConLineRouteExt != null)
            {
                // Route value 1 is straight and 2 is curved; any other value keeps the element's
                // current route type, which the orthogonal block below may then refine.
                switch (shape.ConLineRouteExt)
                {
                    case 1:
                        element.RouteType = ConnectionRouteType.Staight;
                        break;

                    case 2:
                        element.RouteType = ConnectionRouteType.Bezier;

                        // The drawn curve is only reused when the connector is not free to
                        // reroute; otherwise the editor computes its own route.
                        if (shape.Geometries.Count > 0 && !shape.IsFreelyReroute)
                        {
                            VisioGeometry geometry = shape.Geometries[0];

                            VisioMoveTo moveTo = geometry.Segments.OfType<VisioMoveTo>().FirstOrDefault();
                            VisioNurbsTo nurbsTo = geometry.Segments.OfType<VisioNurbsTo>().FirstOrDefault();

                            if (moveTo != null && nurbsTo != null && shape.Width != null && shape.Height != null)
                            {
                                var nurbs = new VisioNurbsCurve(moveTo.X, moveTo.Y, shape.Width.Value, shape.Height.Value, nurbsTo);

                                // Samples the curve at t = 0, 1/3, 2/3 and 1 and fits a cubic
                                // Bezier through those four points.
                                Func<double, Vector2D> getHandle = t => convert(nurbs.GetPoint(t));

                                var bezier = new CubicBezierConnection
                                {
                                    StartPoint = getHandle(0.0),
                                    ControlPoint1 = getHandle(1.0 / 3.0),
                                    ControlPoint2 = getHandle(2.0 / 3.0),
                                    EndPoint = getHandle(1.0),
                                };

                                // The shift between the connector's current start and the curve's
                                // start is added to every point, so the curve keeps its shape but
                                // starts where the connector already starts.
                                Vector2D d = element.StartPoint - bezier.StartPoint;

                                var route = new CustomRoute();

                                route.Points.Add(new CustomRoutePoint { Point = bezier.BezierControlPoint1 + d });
                                route.Points.Add(new CustomRoutePoint { Point = bezier.BezierControlPoint2 + d });

                                element.StartPoint = bezier.StartPoint + d;
                                element.CustomRoute = route;
                                element.EndPoint = bezier.EndPoint + d;
                            }
                        }

                        break;
                }
            }

            if (element.RouteType == ConnectionRouteType.Orthogonal)
            {
                // Only a rounding above a tiny threshold switches to rounded corners, so a zero or
                // near-zero value keeps square corners.
                if (shape.Rounding != null && shape.Rounding.Value > 1e-9)
                {
                    double rounding = shape.Rounding.Value;

                    element.RouteType = ConnectionRouteType.OrthogonalRounded;
                    element.CornerRadius = converter.ConvertScalar(rounding);
                }

                if (shape.Geometries.Count > 0 && !shape.IsFreelyReroute)
                {
                    VisioGeometry geometry = shape.Geometries[0];

                    VisioMoveTo moveTo = geometry.Segments.OfType<VisioMoveTo>().FirstOrDefault();
                    var lineTos = geometry.Segments.OfType<VisioLineTo>().ToList();

                    // Only paths with more than two line segments become a custom route; simpler
                    // paths are left for the editor to route.
                    if (lineTos.Count > 2)
                    {
                        // Without a move segment the path is taken to start at the shape origin.
                        Vector2D previous = convert(moveTo != null ? new Vector2D(moveTo.X, moveTo.Y) : Vector2D.Empty);

                        Vector2D delta = element.StartPoint - previous;

                        var route = new CustomRoute();

                        foreach (var lineTo in lineTos)
                        {
                            Vector2D current = convert(new Vector2D(lineTo.X, lineTo.Y));

                            route.Points.Add(new CustomRoutePoint
                            {
                                Point = (previous + current) / 2 + delta,
                                Orientation = Math.Abs(current.X - previous.X) < 1e-9 ? CustomRoutePointOrientation.Horizontal : CustomRoutePointOrientation.Vertical
                            });

                            previous = current;
                        }

                        element.CustomRoute = route;
                    }
                }
            }
        }

        /// <summary>
        /// Gets a solid fill.
        /// </summary>
        /// <param name="document">A Visio document.</param>
        /// <param name="color">A color string.</param>
        /// <param name="colorTrans">A transparency.</param>
        /// <param name="defaultColor">A default color.</param>
        /// <returns>A solid fill.</returns>
        public static SolidFill GetSolidFill(VisioDocument document, string color, double? colorTrans, Color defaultColor)
        {
            var colorValue = document.GetColor(color) ?? defaultColor;
            // A missing transparency counts as 0, which means fully opaque.
            return BuildSolidFill(colorValue, colorTrans ?? 0);
        }

        /// <summary>
        /// Gets a linear fill.
        /// </summary>
        /// <param name="document">A Visio document.</param>
        /// <param name="fillForegnd">A foreground fill string.</param>
        /// <param name="fillBkgnd">A background fill string.</param>
        /// <param name="angle">An angle (in degrees).</param>
        /// <param name="invert">An invert flag.</param>
        /// <param name="offsets">Offsets array.</param>
        /// <returns>A linear fill.</returns>
        public static FillPattern GetLinearFill(VisioDocument document, string fillForegnd, string fillBkgnd, double angle, bool invert, params double[] offsets)
        {
            var foregnd = document.GetColor(fillForegnd);
            var bkgnd = document.GetColor(fillBkgnd);

            if (foregnd != null && bkgnd != null)
            {
                var fill = new MultiStepLinearFill
                {
                    StartPoint = new Vector2D(0.5, 0.5) + Vector2D.FromPolar(0.5, GeometryUtilities.ConvertToRadians(angle + 180)),
                    EndPoint = new Vector2D(0.5, 0.5) + Vector2D.FromPolar(0.5, GeometryUtilities.ConvertToRadians(angle))
                };

                for (int i = 0; i < offsets.Length; i++)
                {
                    // Stops alternate foreground and background starting with the foreground at
                    // even indices; invert swaps which one starts.
                    fill.Stops.Add(new GradientFillStop((i % 2 == 0) ^ invert ? foregnd.Value : bkgnd.Value, offsets[i]));
                }

                return fill;
            }

            // Null means either color could not be resolved, so the caller can fall back to
            // another fill.
            return null;
        }

        /// <summary>
        /// Gets a radial fill.
        /// </summary>
        /// <param name="document">A Visio document.</param>
        /// <param name="fillForegnd">A foreground fill string.</param>
        /// <param name="fillBkgnd">A background fill string.</param>
        /// <param name="center">A center.</param>
        /// <param name="radius">A radius.</param>
        /// <returns>A radial fill.</returns>
        public static FillPattern GetRadialFill(VisioDocument document, string fillForegnd, string fillBkgnd, Vector2D center, double radius)
        {
            var foregnd = document.GetColor(fillForegnd);
            var bkgnd = document.GetColor(fillBkgnd);

            if (foregnd != null && bkgnd != null)
            {
                var fill = new RadialFill
                {
                    Center = center,
                    Radius = radius
                };

                fill.Stops.Add(new GradientFillStop(foregnd.Value, 0));
                fill.Stops.Add(new GradientFillStop(bkgnd.Value, 1));

                return fill;
            }

            return null;
        }

        private static SolidFill BuildSolidFill(Color color, double transparent)
        {
            // Transparency 0 to 1 scales alpha down. Example: alpha 255 with 0.4 gives 153. Values
            // outside that range wrap on the byte cast.
            return new SolidFill(Color.FromArgb((byte)(color.A * (1 - transparent)), color.R, color.G, color.B));
        }

        private static LogicalBounds GetVisioShapeLogicalBounds(this VisioShape shape, IVisioConverter converter, Vector2D offset)
        {
            // The local pin is rotated by the negated angle before it is subtracted from the page
            // pin, which gives the rotated shape's corner; the angle is in radians and becomes
            // degrees for the element.
            Vector2D locPinRotated = shape.LocPin.Rotate(-shape.Angle);
            Vector2D jointLocation = (shape.Pin - locPinRotated) + offset;

            return new LogicalBounds(converter.ConvertLocation(jointLocation, shape.Size.Rotate(-shape.Angle)), converter.ConvertVector(shape.Size), GeometryUtilities.ConvertToDegrees(-shape.Angle));
        }

        /// <summary>
        /// Gets a size of a Visio page.
        /// </summary>
        /// <param name="page">A Visio page.</param>
        /// <returns>A size of a Visio page.</returns>
        public static Vector2D GetPageSize(VisioPage page)
        {
            // A missing page width or height falls back to 1000 in page units.
            double width = page.PageSheet.PageWidth ?? DefaultPageWidth;
            double height = page.PageSheet.PageHeight ?? DefaultPageHeight;
            return new Vector2D(width, height);
        }
    }
}
