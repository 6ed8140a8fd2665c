/*
 * Reads SVG markup into an XmlElement tree and replays it as calls on an IDrawingContext,
 * returning the size of the root view box. A static Convert parses the text and builds a converter
 * for the root svg element, whose constructor derives the view box, content size and starting
 * style. The instance Convert first indexes every element that has an id through ScanDefs, then
 * walks the children with DrawElement. DrawElement dispatches on the tag, merges the inherited
 * style and transform with the element's own, and brackets each element with
 * StartElement/EndElement and each draw call with StartTransform/EndTransform. Path parsing keeps
 * the current point, last control point and curve counters in instance fields that carry state
 * from one path command to the next.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace Belrelio.Drawing.Svg;

/// <summary>
/// Each instance handles one svg element. A nested svg gets its own instance, so ViewBox, the
/// content size and the id index are separate for each, and the nested one indexes only its own
/// subtree.
/// </summary>
public class SVGConverter
{
    /// <summary>
    /// Root element being converted. When it is null, the constructor leaves every other field at
    /// its default.
    /// </summary>
    private XmlElement image;
    private IDrawingContext drawingContext;
    private ITextMeasure textMeasure;
    /// <summary>
    /// Current point while a path's d attribute is parsed. Relative commands add it to their
    /// numbers, and ParsePath resets it for each path.
    /// </summary>
    private Vector2D lastPoint;
    /// <summary>
    /// Second control point of the last cubic segment, or the control point of the last quadratic
    /// one. S and T commands mirror it about lastPoint.
    /// </summary>
    private Vector2D lastControlPoint;
    /// <summary>
    /// Number of C and S segments seen in the current d attribute. While it is zero, an S command
    /// uses its own second control point as its first.
    /// </summary>
    private int curves;
    /// <summary>
    /// True once a Q or T segment has been added in the current d attribute. T commands read it to
    /// decide whether there is a control point to mirror.
    /// </summary>
    private bool qAlready;
    /// <summary>
    /// Style that the root's children inherit. The constructor replaces it only when the root
    /// element has a style attribute.
    /// </summary>
    private SvgStyle initStyle = new SvgStyle();

    private static int[] pathCmdLenghts = new int[] { 2, 1, 7, 4, 6, 0, 1, 1, 4, 2, 0 };

    /// <summary>
    /// Suffixes that ParseDoubleWithUnit recognises, tested in this order. The first suffix the
    /// text ends with wins.
    /// </summary>
    static string[] units = { "em", "ex", "px", "in", "cm", "mm", "pt", "pc", "%" };
    /// <summary>
    /// Multiplier for the unit at the same index in units. The "%" entry is combined with the range
    /// argument, and the "ex" entry is not read, because ex uses contentHeight instead.
    /// </summary>
    static double[] unitScale = { 144, 1, 1, 9000, 3543.307, 354.3307, 1.25, 15, 0.01 };
    /// <summary>
    /// Set from the root's width and height attributes. Without them both stay 1, which is also the
    /// value an ex length is multiplied by until height has been read.
    /// </summary>
    private double contentWidth = 1;
    private double contentHeight = 1;

    /// <summary>
    /// Maps an id to the last element seen with that id anywhere in the tree. Gradients, use and
    /// tref look elements up here, and because it is filled before drawing, a reference to an
    /// element later in the document still resolves.
    /// </summary>
    Dictionary<string, XmlElement> defsElements = new Dictionary<string, XmlElement>();

    /// <summary>
    /// Elements currently being expanded through use or tref, compared by reference identity. Add
    /// returns false when the same element is already being expanded, so a cyclic reference stops
    /// instead of recursing without end.
    /// </summary>
    private readonly HashSet<XmlElement> referencesInProgress = new HashSet<XmlElement>(ReferenceEqualityComparer.Instance);

    /// <summary>
    /// Converts svg image to the drawing
    /// </summary>
    /// <param name="svgStream"></param>
    /// <param name="drawingContext"></param>
    public static Vector2D Convert(Stream svgStream, IDrawingContext drawingContext, ITextMeasure textMeasure)
    {
        // The whole stream is read into a string and goes through the string overload of ReadSVG,
        // so its retry on failed parsing applies here too.
        var converter = new SVGConverter(ReadSVG(new StreamReader(svgStream).ReadToEnd()), drawingContext, textMeasure);
        return converter.Convert(converter.initStyle);
    }

    /// <summary>
    /// Converts svg image to the drawing
    /// </summary>
    /// <param name="svg"></param>
    /// <param name="drawingContext"></param>
    public static Vector2D Convert(string svg, IDrawingContext drawingContext, ITextMeasure textMeasure)
    {
        var converter = new SVGConverter(ReadSVG(svg), drawingContext, textMeasure);
        return converter.Convert(converter.initStyle);
    }

    /// <summary>
    /// Sets up the converter for one svg element. When there is no viewBox attribute, the view box
    /// is built from x, y, width and height, each 0 when missing: width="200" height="100" gives
    /// (0,0,200,100). Lengths parsed here see contentHeight still at 1, because contentHeight is
    /// assigned only after the view box is set.
    /// </summary>
    private SVGConverter(XmlElement image, IDrawingContext drawingContext, ITextMeasure textMeasure)
    {
        if (image != null)
        {
            this.image = image;
            this.drawingContext = drawingContext;
            this.textMeasure = textMeasure;
            // A viewBox attribute takes priority over x, y, width and height for the view box.
            if (image.Attributes.ContainsKey("viewBox"))
            {
                ViewBox = ParseViewBox(image.Attributes["viewBox"]);
            }
            else
            {
                double x = 0, y = 0;
                double width = 0, height = 0;

                if (image.Attributes.ContainsKey("x"))
                {
                    x = ParseDoubleWithUnit(image.Attributes["x"]);
                }
                if (image.Attributes.ContainsKey("y"))
                {
                    y = ParseDoubleWithUnit(image.Attributes["y"]);
                }
                if (image.Attributes.ContainsKey("width"))
                {
                    width = ParseDoubleWithUnit(image.Attributes["width"]);
                }
                if (image.Attributes.ContainsKey("height"))
                {
                    height = ParseDoubleWithUnit(image.Attributes["height"]);
                }
                ViewBox = new Rectangle2D(x, y, width, height);
            }
            // The content size is taken from width and height even when a viewBox exists, so the
            // two sizes can differ.
            if (image.Attributes.ContainsKey("width"))
            {
                contentWidth = ParseDoubleWithUnit(image.Attributes["width"]);
            }
            if (image.Attributes.ContainsKey("height"))
            {
                contentHeight = ParseDoubleWithUnit(image.Attributes["height"]);
            }
            // ViewBox is already set at this point, which matters because ApplyStyle resolves a
            // percentage stroke-width against ViewBox.Width. GetStyle applies both the root's
            // presentation attributes and its style declarations.
            if (image.Attributes.ContainsKey("style"))
            {
                initStyle = GetStyle(image.Attributes, new SvgStyle());
            }
        }
    }

    /// <summary>
    /// Serves as the percentage range for lengths (Width for x-like values, Height for y-like
    /// ones), as the origin offset in Convert, as the area for userSpaceOnUse linear gradients, and
    /// as the size Convert returns.
    /// </summary>
    private Rectangle2D ViewBox { get; set; }

    /// <summary>
    /// Turns a fill or stroke value into a pattern. For "url(#g1)", Substring(5) skips "url(#" and
    /// the trailing ')' is trimmed, leaving "g1", which is passed to MakeGradient with an identity
    /// transform. Any other value is parsed as a colour whose alpha is scaled by opacity and
    /// truncated by the byte cast: 0.5 on alpha 255 gives 127. The value "none" yields a
    /// transparent colour.
    /// </summary>
    FillPattern MakeFill(string fill, double opacity, Rectangle2D boundingBox)
    {
        if (fill.StartsWith("url("))
        {
            return MakeGradient(fill.Substring(5).TrimEnd(')'), boundingBox, AffineTransform.CreateIdentity());
        }
        var color = ParseColor(fill);
        return new SolidFill(Color.FromArgb((byte)(opacity * color.A), color.R, color.G, color.B));
    }

    /// <summary>
    /// The bounding box is passed through so that a gradient stroke is laid out over the shape
    /// being drawn.
    /// </summary>
    Pen PenFromStyle(SvgStyle style, Rectangle2D boundingBox)
    {
        return new Pen(MakeFill(style.Stroke, style.StrokeOpacity, boundingBox), style.StrokeWidth, style.StrokePattern, 0, style.StrokeLineCap, style.StrokeLineJoin);
    }

    FillPattern FillFromStyle(SvgStyle style,Rectangle2D boundingBox)
    {
        return MakeFill(style.Fill, style.FillOpacity, boundingBox);
    }

    /// <summary>
    /// Start transform if it needed
    /// </summary>
    /// <param name="transform">transformation matrix</param>
    void StartTransform(AffineTransform transform)
    {
        if (!transform.IsIdentity())
        {
            drawingContext.StartTransform(transform);
        }
    }

    /// <summary>
    /// Finish transform if it was started
    /// </summary>
    /// <param name="transform">transformation matrix</param>
    void EndTransform(AffineTransform transform)
    {
        if (!transform.IsIdentity())
        {
            drawingContext.EndTransform();
        }
    }

    /// <summary>
    /// The view box origin becomes a translation: viewBox "10 20 100 50" gives translate(-10,-20).
    /// This translation is not started here; each child folds it into the transform it starts. All
    /// children are indexed by ScanDefs before any is drawn, so references to later elements
    /// resolve.
    /// </summary>
    private Vector2D Convert(SvgStyle style)
    {
        if (image != null)
        {
            SvgStyle currentStyle = style;
            AffineTransform transform = AffineTransform.CreateIdentity();
            if (ViewBox.X != 0 || ViewBox.Y != 0)
            {
                transform = transform.Translate(-ViewBox.Location);
            }

            foreach (var e in image.Childs)
            {
                ScanDefs(e);
            }

            foreach (var e in image.Childs)
            {
                DrawElement(e, currentStyle, transform);
            }
        }
        return ViewBox.Size;
    }

    /// <summary>
    /// Draws one element and, for container tags, its subtree. Every element, including defs and
    /// unknown tags, is wrapped in StartElement/EndElement with its id and tag, whether or not
    /// anything is drawn. Leaf shapes start their combined transform themselves. The g case starts
    /// its combined transform once and passes identity to its children, so the matrix is not
    /// applied a second time.
    /// </summary>
    void DrawElement(XmlElement e, SvgStyle currentStyle, AffineTransform currentTransform)
    {
        drawingContext.StartElement(new SvgElement { Id = e.Id, Tag = e.Tag });
        switch (e.Tag)
        {
            // The nested converter inherits the current style but not the current transform. It
            // starts from its own view box offset and its own id index.
            case "svg":
                {
                    SVGConverter converter = new SVGConverter(e, drawingContext, textMeasure);
                    converter.Convert(currentStyle);
                    break;
                }
            // The a element's own attributes are ignored. Its children get exactly the style and
            // transform the a element received.
            case "a":
                // appplyed styles and transformations to all child elements
                foreach (var image in e.Childs)
                {
                    DrawElement(image, currentStyle, currentTransform);
                }
                break;
            // When both rx and ry are present, they are averaged into one corner radius: rx=10 and
            // ry=6 give 8. A ry without rx leaves the corners square.
            case "rect":
                {
                    // Missing coordinates default to 0. Percentages resolve against ViewBox.Width
                    // for x and width and against ViewBox.Height for y and height.
                    var pos = GetVector(e.Attributes, "x", "y");
                    var size = GetVector(e.Attributes, "width", "height");
                    var location = pos;
                    var transform = GetTransform(e.Attributes, currentTransform);
                    double rx = 0;
                    if (e.Attributes.ContainsKey("rx"))
                    {
                        rx = GetDouble(e.Attributes, "rx", ViewBox.Width);
                        if (e.Attributes.ContainsKey("ry"))
                        {
                            rx = (rx + GetDouble(e.Attributes, "ry", ViewBox.Height)) / 2;
                        }
                    }
                    var style = GetStyle(e.Attributes, currentStyle);
                    StartTransform(transform);
                    var boundingBox = new Rectangle2D(location, size);
                    drawingContext.DrawRectangle(location, size, rx, FillFromStyle(style,boundingBox),PenFromStyle(style,boundingBox));
                    EndTransform(transform);
                    break;
                }
            // The group's transform is started before its children are drawn, so their coordinates
            // are in group space. Its style is computed once and inherited by every child.
            case "g":
                {
                    var transform = GetTransform(e.Attributes, currentTransform);
                    StartTransform(transform);
                    var style = GetStyle(e.Attributes, currentStyle);
                    // appplyed styles and transformations to all child elements
                    foreach (var image in e.Childs)
                    {
                        DrawElement(image, style, AffineTransform.CreateIdentity());
                    }
                    EndTransform(transform);
                    break;
                }
            // The bounding box spans from p1 to p2, so its size is negative on an axis where p2
            // lies left of or above p1.
            case "line":
                {
                    var p1 = GetVector(e.Attributes, "x1", "y1");
                    var p2 = GetVector(e.Attributes, "x2", "y2");
                    var transform = GetTransform(e.Attributes, currentTransform);
                    var style = GetStyle(e.Attributes, currentStyle);
                    StartTransform(transform);
                    var boundingBox= new Rectangle2D(p1, p2 - p1);
                    drawingContext.DrawLine(p1, p2, PenFromStyle(style, boundingBox));
                    EndTransform(transform);
                    break;
                }
            // A tspan is drawn as one run with the style and transform of its parent. Child
            // elements of a tspan are not visited.
            case "tspan":
                MakeTextElement(e, currentStyle, currentTransform);
                break;
            // The href may be given with or without a leading '#'. A missing attribute, an unknown
            // id, or an element that is already being expanded draws nothing. The referenced
            // element is drawn in place, whatever its tag, with the current style and transform.
            // The finally block clears the marker even when drawing throws, so a later reference
            // to the same element still draws.
            case "tref":
                {
                    if (!e.Attributes.ContainsKey("xlink:href"))
                    {
                        break;
                    }
                    var id = e.Attributes["xlink:href"];
                    if (id.StartsWith("#"))
                    {
                        id = id.Substring(1);
                    }
                    if (!defsElements.ContainsKey(id))
                    {
                        break;
                    }
                    var referenced = defsElements[id];
                    if (!referencesInProgress.Add(referenced))
                    {
                        break;
                    }
                    try
                    {
                        DrawElement(referenced, currentStyle, currentTransform);
                    }
                    finally
                    {
                        referencesInProgress.Remove(referenced);
                    }
                    break;
                }
            // With children, the text element's x and y become a translation on the transform
            // passed down, and each tspan child then adds its own x and y through MakeTextElement.
            // Without children, the element is drawn as a single run.
            case "text":
            case "textPath":
                if (e.Childs.Count > 0)
                {
                    var style = GetStyle(e.Attributes, currentStyle);
                    var transform = GetTransform(e.Attributes, currentTransform);
                    transform = transform.Translate(GetVector(e.Attributes, "x", "y"));
                    foreach (var child in e.Childs)
                    {
                        DrawElement(child, style, transform);
                    }
                }
                else
                {
                    MakeTextElement(e, currentStyle, currentTransform);
                }
                break;
            // A fill of "none" marks every subpath as unfilled. When ParsePath returns null,
            // nothing is drawn, but the break still reaches EndElement. The bounding box comes
            // from the geometry before its transform, so objectBoundingBox gradients are laid out
            // in local coordinates.
            case "path":
                {
                    var style = GetStyle(e.Attributes, currentStyle);
                    var geometry = ParsePath(e.Attributes, style.Fill != "none");
                    if (geometry == null) break;
                    var transform = GetTransform(e.Attributes, currentTransform);
                    StartTransform(transform);
                    var boundingBox = geometry.BoundingBox;
                    var fill = FillFromStyle(style,boundingBox);
                    drawingContext.DrawGeometry(geometry, fill, PenFromStyle(style, boundingBox));
                    EndTransform(transform);
                    break;
                }
            // The radius resolves percentages against ViewBox.Width. cx=50, cy=40, r=10 give a box
            // at (40,30) of size (20,20).
            case "circle":
                {
                    var center = GetVector(e.Attributes, "cx", "cy");
                    var radius = GetDouble(e.Attributes, "r", range: ViewBox.Width);
                    var style = GetStyle(e.Attributes, currentStyle);
                    var transform = GetTransform(e.Attributes, currentTransform);
                    StartTransform(transform);
                    var boundingBox = new Rectangle2D(center - new Vector2D(radius, radius), new Vector2D(radius,radius)*2);
                    drawingContext.DrawEllipse(boundingBox.Location, boundingBox.Size,  FillFromStyle(style,boundingBox), PenFromStyle(style,boundingBox));
                    EndTransform(transform);
                    break;
                }
            // The variable named center actually holds the top-left corner (cx-rx, cy-ry). cx=50,
            // cy=40, rx=20, ry=10 give location (30,30) and size (40,20). GetVector resolves rx
            // against the width and ry against the height.
            case "ellipse":
                {
                    var center = GetVector(e.Attributes, "cx", "cy") - GetVector(e.Attributes, "rx", "ry");
                    var transform = GetTransform(e.Attributes, currentTransform);
                    var style = GetStyle(e.Attributes, currentStyle);
                    var size = GetVector(e.Attributes, "rx", "ry") * 2;
                    StartTransform(transform);
                    var boundingBox = new Rectangle2D(center, size);
                    drawingContext.DrawEllipse(center, size, FillFromStyle(style, boundingBox), PenFromStyle(style, boundingBox));
                    EndTransform(transform);
                    break;
                }
            // Without a points attribute nothing is drawn. A polyline is stroked only, and its
            // point bounds serve as the box for a gradient stroke.
            case "polyline":
                {
                    if (!e.Attributes.ContainsKey("points")) break;
                    var style = GetStyle(e.Attributes, currentStyle);
                    var transform = GetTransform(e.Attributes, currentTransform);
                    var points = MakePointList(e.Attributes["points"]);
                    StartTransform(transform);
                    var boundingBox= GetPointsRect(points);
                    drawingContext.DrawPolyline(points, PenFromStyle(style, boundingBox));
                    EndTransform(transform);
                    break;
                }
            // Same as polyline, but the shape is also filled, with the fill laid out over the
            // point bounds.
            case "polygon":
                {
                    if (!e.Attributes.ContainsKey("points")) break;
                    var style = GetStyle(e.Attributes, currentStyle);
                    var transform = GetTransform(e.Attributes, currentTransform);
                    var points = MakePointList(e.Attributes["points"]);
                    StartTransform(transform);
                    var boundingBox = GetPointsRect(points);
                    drawingContext.DrawPolygon(points, FillFromStyle(style,boundingBox), PenFromStyle(style,boundingBox));
                    EndTransform(transform);
                    break;
                }
            // Only inline data URIs are drawn. Everything after the first comma is decoded as
            // base64, so "data:image/png;base64,AAAA" decodes "AAAA". Width and height resolve
            // percentages against the view box.
            case "image":
                {
                    var x = GetDouble(e.Attributes, "x");
                    var y = GetDouble(e.Attributes, "y");
                    var width = GetDouble(e.Attributes, "width", ViewBox.Width);
                    var height = GetDouble(e.Attributes, "height", ViewBox.Height);

                    if (!e.Attributes.ContainsKey("xlink:href"))
                    {
                        break;
                    }
                    var data = e.Attributes["xlink:href"];
                    if (!data.StartsWith("data:"))
                    {
                        break;
                    }

                    var img = new ImageData(System.Convert.FromBase64String(data.Substring(data.IndexOf(',') + 1)));
                    var size = new Vector2D(width, height);
                    var pos = new Vector2D(x, y);
                    var transform = GetTransform(e.Attributes, currentTransform);
                    var style = GetStyle(e.Attributes, currentStyle);
                    StartTransform(transform);
                    drawingContext.DrawImage(img, pos, size);
                    EndTransform(transform);
                    break;
                }
            // TrimStart removes every leading '#'. The use element's x and y are added as a
            // translation to its combined transform, and the referenced element is drawn with that
            // as its current transform and the use element's style as its inherited style. The
            // cycle guard and its cleanup work as in tref.
            case "use":
                {
                    if (!e.Attributes.ContainsKey("xlink:href"))
                    {
                        break;
                    }
                    var id = e.Attributes["xlink:href"].TrimStart('#');
                    if (!defsElements.TryGetValue(id, out var tag))
                    {
                        break;
                    }
                    if (!referencesInProgress.Add(tag))
                    {
                        break;
                    }
                    try
                    {
                        double x = GetDouble(e.Attributes, "x");
                        double y = GetDouble(e.Attributes, "y");
                        var transform = GetTransform(e.Attributes, currentTransform).Translate(new Vector2D(x, y));
                        var style = GetStyle(e.Attributes, currentStyle);
                        DrawElement(tag, style, transform);
                    }
                    finally
                    {
                        referencesInProgress.Remove(tag);
                    }
                    break;
                }
            // Tags without a case, such as gradient elements outside defs, recurse into their
            // children with unchanged style and transform, so a container that is not recognised
            // still shows its content. The position of this label among the cases does not affect
            // matching.
            default:
                // appplyed styles and transformations to all child elements
                if (e.Childs.Count > 0)
                {
                    foreach (var image in e.Childs)
                    {
                        DrawElement(image, currentStyle, currentTransform);
                    }
                }
                break;
            // Children of defs are never drawn directly. They are reached only through
            // defsElements lookups.
            case "defs":
                    break;
        }
        drawingContext.EndElement(new SvgElement { Id = e.Id, Tag = e.Tag });
    }

    /// <summary>
    /// Returns the axis-aligned bounds of the points, or Rectangle2D.Empty for an empty list.
    /// (0,0), (10,5) and (3,-2) give left 0, top -2, width 10, height 7.
    /// </summary>
    Rectangle2D GetPointsRect(List<Vector2D> points)
    {
        if (points.Count > 0)
        {
            double left = points[0].X;
            double top = points[0].Y;
            double right = left;
            double bottom = top;
            foreach (var point in points)
            {
                left = Math.Min(left, point.X);
                right = Math.Max(right, point.X);
                top = Math.Min(top, point.Y);
                bottom = Math.Max(bottom, point.Y);
            }
            return new Rectangle2D(left, top, right - left, bottom - top);
        }
        return Rectangle2D.Empty;
    }

    /// <summary>
    /// Line breaks are removed and the text is trimmed. When dx or dy is present, the pair replaces
    /// x and y rather than being added to them. The measured height is subtracted, so the given y
    /// becomes the bottom of the box. The anchor then shifts left by half the width or by the full
    /// width: x=100, y=50, a 40x10 measure and anchor middle give (80,40).
    /// </summary>
    void MakeTextElement(XmlElement e, SvgStyle currentStyle, AffineTransform currentTransform)
    {
        Vector2D pos = GetVector(e.Attributes, "x", "y");
        var text = (e.Val ?? "").Replace("\r", "").Replace("\n", "").Trim(' ', '\t','\n','\r');
        if (e.Attributes.ContainsKey("dx") || e.Attributes.ContainsKey("dy"))
        {
            pos = GetVector(e.Attributes, "dx", "dy");
        }
        var transform = GetTransform(e.Attributes, currentTransform);
        var style = GetStyle(e.Attributes, currentStyle);
        var font = new Font(style.FontFamily, style.FontSize,style.IsBold,style.IsItalic);
        var textSize = textMeasure.MeasureText(text, font);
        pos-= new Vector2D(0, textSize.Y);
        switch (style.TextAnchor)
        {
            case TextAlign.Center:
                pos -= new Vector2D(textSize.X / 2, 0);
                break;
            case TextAlign.Right:
                pos -= new Vector2D(textSize.X, 0);
                break;
            case TextAlign.Left:
            default:
                break;
        }
        // Only the anchor point is mapped through the transform, and no transform is started, so
        // rotation or scale moves where the text begins but does not turn or resize the glyphs.
        // Left alignment is passed because anchoring has already been applied to pos.
        pos =transform.Apply(pos);
        // The box uses the size already measured with the text measurer.
        var boundingBox = new Rectangle2D(pos, textSize);
        drawingContext.DrawText(text,pos,TextAlign.Left,font,FillFromStyle(style,boundingBox));
    }

    /// <summary>
    /// Pairs consecutive numbers into points and drops an odd trailing number. "0,0 10 5 7" gives
    /// (0,0) and (10,5). A single number gives an empty list.
    /// </summary>
    List<Vector2D> MakePointList(string points)
    {
        var result = new List<Vector2D>();
        var parsed = ParseDoubles(points);
        if (parsed.Count > 1)
        {
            for (int i = 0; i < parsed.Count; i+=2)
            {
                if (i + 1 < parsed.Count)
                {
                    result.Add(new Vector2D(parsed[i], parsed[i + 1]));
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Splits on commas and whitespace and drops empty pieces. Each piece goes through ParseDouble,
    /// so a piece that cannot be parsed becomes 0.
    /// </summary>
    List<double> ParseDoubles(string text)
    {
        var result = new List<double>();
        var op = text.Split(new char[] { ',', ' ','\t','\n','\r' }, StringSplitOptions.RemoveEmptyEntries);
        foreach (string par in op)
        {
            result.Add(ParseDouble(par));
        }
        return result;
    }

    /// <summary>
    /// Builds an even-odd geometry group from the d attribute, where each M command starts a new
    /// subpath. Returns null when there is no d attribute, when no subpath was made, or when the
    /// only subpath has no segments (for example "M10 10" alone). With two or more subpaths the
    /// group is returned even if they are empty.
    /// </summary>
    DrawingGeometry ParsePath(Dictionary<string, string> attrs, bool isFilled)
    {
        DrawingGeometry path = new DrawingPathGeometry();
        string commands = "mMlLaAqQcCzZhHvVsStT";
        if (attrs.ContainsKey("d"))
        {
            var g = new DrawingGeometryGroup(DrawingFillRule.EvenOdd);
            lastPoint = Vector2D.Empty;
            lastControlPoint = Vector2D.Empty;
            // parse commands
            string text = attrs["d"].Replace("e+", "e").Replace("E+", "e").Replace("e-", "f").Replace("E-", "f").Replace("+", " +").Replace("-", " -");
            foreach (var ch in commands)
            {
                text = text.Replace(ch.ToString(), " " + ch + " ");
            }
            // Restores the exponent signs that the first replacements hid as 'f'. This must run
            // after the command letters have been padded with spaces.
            text = text.Replace("f", "e-");
            // Tokens that come before the first command letter are skipped by the else branch
            // below.
            var ops = text.Split(new char[] { ' ', ',' ,'\t','\n','\r'}, StringSplitOptions.RemoveEmptyEntries);
            qAlready = false;
            curves = 0;
            int i = 0;
            while (i < ops.Length)
            {
                // Every token up to the next command letter is a number for this command, so
                // repeated parameter groups reach ParsePathCommand together in one list.
                if (commands.Contains(ops[i]))
                {
                    var series = new List<double>();
                    string op = ops[i];
                    ++i;
                    while (i < ops.Length && !commands.Contains(ops[i]))
                    {
                        var num = ops[i].Split('.');
                        if (num.Length > 2)
                        {
                            series.Add(ParseDouble(num[0] + "." + num[1]));
                            for (int j = 2; j < num.Length; j++)
                            {
                                series.Add(ParseDouble("0." + num[j]));
                            }
                        }
                        else
                        {
                            series.Add(ParseDouble(ops[i]));
                        }
                        ++i;
                    }
                    ParsePathCommand(op, series, g, isFilled);
                }
                else
                {
                    ++i;
                }
            }
            if (g.SubGeometrys.Count > 0)
            {
                if (g.SubGeometrys.Count > 1 ||
                    (g.SubGeometrys[0] is DrawingPathGeometry dp && dp.Segments.Count > 0))
                    return g;
            }
        }
        return null;
    }

    /// <summary>
    /// Consumes parameters in groups of the command's size and repeats while parameters remain, so
    /// "L 1 2 3 4" adds two lines. An incomplete trailing group is skipped, but par still advances
    /// past it, which ends the loop. Segments are appended to the group's last subpath, so commands
    /// after Z continue that same subpath object.
    /// </summary>
    void ParsePathCommand(
        string op,
        List<double> pars,
        DrawingGeometryGroup path, bool isFilled)
    {
        int par = 0;
        DrawingPathGeometry curPath = null;
        if (path.SubGeometrys.Count > 0)
        {
            curPath = (DrawingPathGeometry)path.SubGeometrys[path.SubGeometrys.Count - 1];
        }
        while (par < pars.Count || (op == "z" || op == "Z"))
        {
            switch (op)
            {
                case "M":
                case "m":
                    // Only the first pair of an M or m starts a subpath; each later pair adds a
                    // line. With lastPoint (2,3), "m 10 10 5 0" starts at (12,13) and adds a line
                    // to (17,13).
                    if (pars.Count - par > 1)
                    {
                        Vector2D p1 = new Vector2D(pars[par], pars[par + 1]);
                        if (op == "m")
                        {
                            p1 += lastPoint;
                        }
                        if (op == "M" || op == "m")
                        {
                            if (par == 0)
                            {
                                curPath = new DrawingPathGeometry(p1,isFilled, isFilled);
                                path.Add(curPath);
                            }
                            else
                            {
                                curPath.AddLine(p1);
                            }
                        }
                        else
                        {
                            curPath.AddLine(p1);
                        }
                        lastPoint = p1;
                    }
                    par += 2;
                    break;
                case "A":
                case "a":
                    // The parameters are rx, ry, rotation, large-arc flag, sweep flag, x and y.
                    // The rotation has no unit suffix, so ParseAngle returns the number unchanged.
                    // A sweep flag of 1 maps to Counterclockwise and anything else to Clockwise.
                    if (pars.Count - par > 6)
                    {
                        Vector2D p2 = new Vector2D(pars[par + 5], pars[par + 6]);
                        var size = new Vector2D(pars[par], pars[par + 1]);
                        var angle = ParseAngle(pars[par + 2].ToString());
                        bool largeArcFlag = (int)pars[par + 3] == 1;
                        var sweepFlag = pars[par + 4] == 1 ? DrawingSweepDirection.Counterclockwise : DrawingSweepDirection.Clockwise;
                        if (op == "a")
                        {
                            p2 += lastPoint;
                        }
                        curPath.AddArc(size, angle, largeArcFlag, sweepFlag, p2);
                        lastPoint = p2;
                    }
                    par += 7;
                    break;
                case "L":
                case "l":
                    if (pars.Count - par > 1)
                    {
                        Vector2D p2 = new Vector2D(pars[par], pars[par + 1]);
                        if (op == "l")
                        {
                            p2 += lastPoint;
                        }
                        curPath.AddLine(p2);
                        lastPoint = p2;
                    }
                    par += 2;
                    break;
                case "H":
                case "h":
                    // An absolute H keeps the current Y and a relative one adds lastPoint. With
                    // lastPoint (5,7), "H 20" gives (20,7) and "h 20" gives (25,7).
                    if (pars.Count - par > 0)
                    {
                        Vector2D p2 = new Vector2D(pars[par], 0);
                        if (op == "h")
                        {
                            p2 += lastPoint;
                        }
                        else
                        {
                            p2 += new Vector2D(0, lastPoint.Y);
                        }
                        curPath.AddLine(p2);
                        lastPoint = p2;
                    }
                    par++;
                    break;
                case "V":
                case "v":
                    // Mirrors the H case with the axes swapped: an absolute V keeps the current X.
                    if (pars.Count - par > 0)
                    {
                        Vector2D p2 = new Vector2D(0, pars[par]);
                        if (op == "v")
                        {
                            p2 += lastPoint;
                        }
                        else
                        {
                            p2 += new Vector2D(lastPoint.X, 0);
                        }
                        curPath.AddLine(p2);
                        lastPoint = p2;
                    }
                    par++;
                    break;
                case "C":
                case "c":
                    // For c, all three points are offset from the same start point, because
                    // lastPoint is updated only after the segment has been added.
                    if (pars.Count - par > 5)
                    {
                        Vector2D p1 = new Vector2D(pars[par], pars[par + 1]);
                        Vector2D p2 = new Vector2D(pars[par + 2], pars[par + 3]);
                        Vector2D p3 = new Vector2D(pars[par + 4], pars[par + 5]);
                        if (op == "c")
                        {
                            p3 += lastPoint;
                            p1 += lastPoint;
                            p2 += lastPoint;
                        }
                        curPath.AddCubicBezier(p1, p2, p3);
                        lastPoint = p3;
                        lastControlPoint = p2;
                    }
                    par += 6;
                    ++curves;
                    break;
                case "S":
                case "s":
                    // The first control point is the previous second control point reflected about
                    // the current point. With lastPoint (10,10) and lastControlPoint (8,6), c1 is
                    // (12,14). Since curves counts over the whole d attribute, any earlier C or S
                    // turns on the reflection; before that, c1 is this command's own second
                    // control point.
                    if (pars.Count - par > 3)
                    {
                        Vector2D c1 = lastPoint -(lastControlPoint- lastPoint);
                        Vector2D p2 = new Vector2D(pars[par], pars[par + 1]);
                        Vector2D p3 = new Vector2D(pars[par + 2], pars[par + 3]);
                        if (op == "s")
                        {
                            p3 += lastPoint;
                            p2 += lastPoint;
                        }
                        if (curves == 0)
                        {
                            c1 = p2;
                        }
                        curPath.AddCubicBezier(c1, p2, p3);
                        lastPoint = p3;
                        lastControlPoint = p2;
                        ++curves;
                    }
                    par += 4;
                    break;
                case "Q":
                case "q":
                    // Stores the control point and sets qAlready, so that a following T can mirror
                    // it.
                    if (pars.Count - par > 3)
                    {
                        Vector2D p2 = new Vector2D(pars[par + 2], pars[par + 3]);
                        Vector2D c1 = new Vector2D(pars[par], pars[par + 1]);
                        if (op == "q")
                        {
                            p2 += lastPoint;
                            c1 += lastPoint;
                        }
                        curPath.AddQuadraticBezier(c1, p2);
                        lastPoint = p2;
                        lastControlPoint = c1;
                        qAlready = true;
                    }
                    par += 4;
                    break;
                case "T":
                case "t":
                    // c1 is lastPoint plus (lastPoint minus lastControlPoint). With lastPoint
                    // (10,10) and lastControlPoint (5,0), c1 is (15,20). When no Q or T came
                    // before, lastControlPoint is first set to lastPoint, so c1 equals the current
                    // point.
                    if (pars.Count - par > 1)
                    {
                        if (!qAlready)
                        {
                            lastControlPoint = lastPoint;
                        }
                        Vector2D p2 = new Vector2D(pars[par], pars[par + 1]);
                        Vector2D c1 = lastPoint + (lastPoint - lastControlPoint);
                        if (op == "t")
                        {
                            p2 += lastPoint;
                            // For the first relative pair of a t command with no quadratic before
                            // it, the control point is the current point itself and is not mirrored.
                            if (par == 0 && !qAlready)
                            {
                                c1 = lastPoint;
                            }
                        }
                        curPath.AddQuadraticBezier(c1, p2);
                        lastPoint = p2;
                        lastControlPoint = c1;
                        qAlready = true;
                    }
                    par += 2;
                    break;
                case "Z":
                case "z":
                    // Moves lastPoint back to the subpath start, so a following relative command
                    // is measured from there. Clearing op makes the next loop pass reach the
                    // default case and return, so Z runs once even though it takes no parameters.
                    curPath.IsClosed = true;
                    lastPoint = curPath.StartPoint;
                    op = "";
                    break;
                default:
                    return;
            }
        }
    }

    /// <summary>
    /// Returns degrees. Horizontal and vertical pairs are answered directly, which avoids dividing
    /// by zero. Otherwise Atan of the slope is used, which ranges from -90 to 90: (0,0)→(1,1) and
    /// (0,0)→(-1,-1) both give 45.
    /// </summary>
    double CalculateAngle(double x1, double y1, double x2, double y2)
    {
        if (y1 == y2)
        {
            if (x1 < x2)
            {
                return 0;
            }
            return 180;
        }
        if (x1 == x2)
        {
            if (y1 < y2)
            {
                return 90;
            }
            return 270;
        }
        return Math.Atan((y2 - y1) / (x2 - x1)) * 180 / Math.PI;
    }
   
    /// <summary>
    /// Returns Transparent for an unknown id, for a tag other than the handled gradient tags, and
    /// for fewer than two stops. gradientUnits defaults to objectBoundingBox, and any value other
    /// than "objectBoundingBox" takes the user-space branch.
    /// </summary>
    FillPattern MakeGradient(string id, Rectangle2D boundingBox, AffineTransform transform)
    {
        if (defsElements.ContainsKey(id))
        {
            var grad = defsElements[id];
            GradientFillBase fill = null;
            // either userSpaceOnUse or objectBoundingBox.
            bool convertGradient= true;
            if (grad.Attributes.ContainsKey("gradientUnits"))
            {
                convertGradient = grad.Attributes["gradientUnits"] == "objectBoundingBox";
            }
            var type = grad.Tag;
            switch (type)
            {
                case "linearGradient":
                    {
                        // By default the gradient runs along the top edge of the box, or of the
                        // view box for user space. In objectBoundingBox mode, "0.5" and "50%" both
                        // resolve to half the box width before Left is added. Both endpoints are
                        // then converted to fractions of the bounding box: with box
                        // (10,20,100,50), x2="1" gives 110, then (110-10)/100 = 1.
                        var linear = new MultiStepLinearFill();
                        double x1 = convertGradient ? boundingBox.Left : ViewBox.Left;
                        double y1 = convertGradient ? boundingBox.Top : ViewBox.Top;
                        double x2 = convertGradient ? boundingBox.Right : ViewBox.Right;
                        double y2 = convertGradient ? boundingBox.Top : ViewBox.Top;
                        if (grad.Attributes.ContainsKey("x1"))
                        {
                            x1 = GetDouble(grad.Attributes, "x1", x1, convertGradient ? boundingBox.Width : 1, convertGradient) + (convertGradient ? boundingBox.Left : 0);
                        }
                        if (grad.Attributes.ContainsKey("y1"))
                        {
                            y1 = GetDouble(grad.Attributes, "y1", y1, convertGradient ? boundingBox.Height : 1, convertGradient) + (convertGradient ? boundingBox.Top : 0);
                        }
                        if (grad.Attributes.ContainsKey("x2"))
                        {
                            x2 = GetDouble(grad.Attributes, "x2", x2, convertGradient ? boundingBox.Width : 1, convertGradient) + (convertGradient ? boundingBox.Left : 0);
                        }
                        if (grad.Attributes.ContainsKey("y2"))
                        {
                            y2 = GetDouble(grad.Attributes, "y2", y2, convertGradient ? boundingBox.Height : 1, convertGradient) + (convertGradient ? boundingBox.Top : 0);
                        }
                        linear.StartPoint = new Vector2D(x1, y1);
                        linear.EndPoint = new Vector2D(x2, y2);
                        linear.StartPoint = linear.StartPoint - boundingBox.TopLeft;
                        linear.EndPoint = linear.EndPoint - boundingBox.TopLeft;
                        linear.StartPoint = new Vector2D(linear.StartPoint.X / boundingBox.Size.X, linear.StartPoint.Y / boundingBox.Size.Y);
                        linear.EndPoint= new Vector2D(linear.EndPoint.X / boundingBox.Size.X, linear.EndPoint.Y / boundingBox.Size.Y);
                        fill = linear;
                        break;
                    }
                case "radialGradient":
                    {
                        // cx, cy and r default to 0. In objectBoundingBox mode the fill transform
                        // is gradientTransform translated by the box centre minus the centre, and
                        // the centre and radius become fractions of the box, with the radius
                        // divided by the width.
                        var radial = new RadialFill();
                        double cx = 0, cy = 0, r = 0;
                        if (grad.Attributes.ContainsKey("cx"))
                        {
                            cx = GetDouble(grad.Attributes, "cx", cx, convertGradient ? boundingBox.Width : 1, convertGradient) + (convertGradient ? boundingBox.Left : 0);
                        }
                        if (grad.Attributes.ContainsKey("cy"))
                        {
                            cy = GetDouble(grad.Attributes, "cy", cy, convertGradient ? boundingBox.Height : 1, convertGradient) + (convertGradient ? boundingBox.Top : 0);
                        }
                        if (grad.Attributes.ContainsKey("r"))
                        {
                            r = GetDouble(grad.Attributes, "r", r, convertGradient ? boundingBox.Width : 1, convertGradient);
                        }
                        var gradTransform = AffineTransform.CreateIdentity();
                        if (grad.Attributes.ContainsKey("gradientTransform"))
                        {
                            gradTransform = ParseTransform(grad.Attributes["gradientTransform"]);
                        }

                        // In user space, the centre is first mapped through gradientTransform and
                        // normalised to the box. A transform built by CreateByPoints is stored,
                        // and the centre and radius are re-expressed through its inverse. The
                        // radius uses the reassigned cx.
                        if (!convertGradient)
                        {
                            Vector2D p1 = gradTransform.Apply(new Vector2D(cx, cy));
                            cx = (p1.X - boundingBox.Left) / boundingBox.Width;
                            cy = (p1.Y - boundingBox.Top) / boundingBox.Height;
                            r /= boundingBox.Width;
                            var p4 = new Vector2D(0, 1);
                            radial.Transform = AffineTransform.CreateByPoints(p1, new Vector2D(cx + r, cy), new Vector2D(cx, cy + r), p1, new Vector2D(cx + r, cy), p4);
                            var inversedTransform = radial.Transform.Inverse();
                            var p = inversedTransform.Apply(new Vector2D(cx, cy));
                            cx = p.X;
                            cy = p.Y;
                            r = (p - inversedTransform.Apply(new Vector2D(cx + r, cy))).Length;
                        }
                        else
                        {
                            radial.Transform = gradTransform.Translate(boundingBox.Center - new Vector2D(cx,cy));
                            cx = (cx - boundingBox.Left) / boundingBox.Width;
                            cy = (cy - boundingBox.Top) / boundingBox.Height;
                            r /= boundingBox.Width;
                        }
                        radial.Radius = r;
                        radial.Center = new Vector2D(cx, cy);
                        fill=radial;
                        break;
                    }
                // Tags named radialGradient1 start from half the box size, or half the view box
                // size, for the centre and radius. Only cx, cy and r reach the fill, unnormalised.
                case "radialGradient1":
                    {
                        var radial = new RadialFill();
                        double cx = convertGradient?boundingBox.Width/2:ViewBox.Width/2;
                        double cy = convertGradient?boundingBox.Height/2:ViewBox.Height/2;
                        double r = convertGradient ? boundingBox.Width / 2 : ViewBox.Height / 2;
                        double fx = convertGradient ? boundingBox.Left / 2 : ViewBox.Left / 2; 
                        double fy= convertGradient ? boundingBox.Top / 2 : ViewBox.Top / 2;

                        if (grad.Attributes.ContainsKey("cx"))
                        {
                            cx = GetDouble(grad.Attributes, "cx", cx, convertGradient ? boundingBox.Width : 1) + (convertGradient ? boundingBox.Left : 0);
                        }
                        if (grad.Attributes.ContainsKey("cy"))
                        {
                            cy = GetDouble(grad.Attributes, "cy", cy, convertGradient ? boundingBox.Height : 1) + (convertGradient ? boundingBox.Top : 0);
                        }
                        if (grad.Attributes.ContainsKey("r"))
                        {
                            r = GetDouble(grad.Attributes, "r", r, convertGradient ? boundingBox.Width : 1) + (convertGradient ? boundingBox.Left : 0);
                        }
                        if (grad.Attributes.ContainsKey("fx"))
                        {
                            fx = GetDouble(grad.Attributes, "fx", fx, convertGradient ? boundingBox.Width : 1) + (convertGradient ? boundingBox.Left : 0);
                        }
                        if (grad.Attributes.ContainsKey("fy"))
                        {
                            fy = GetDouble(grad.Attributes, "fy", fy, convertGradient ? boundingBox.Height : 1) + (convertGradient ? boundingBox.Top : 0);
                        }

                        radial.Center = new Vector2D(cx, cy);
                        radial.Radius = r;
                        fill = radial;
                        break;
                    }
            }
            // The caller's transform is applied before the stops are added. MakeFill always passes
            // identity, while FillParse passes its own transform.
            if (fill != null)
            {
                // transform Fill
                fill = (GradientFillBase)fill.ApplyTransform(transform);
                var childrens = grad.Childs;
                // When xlink:href names a known element, that element's children replace this
                // gradient's own stops. Only one level of reference is followed.
                if (grad.Attributes.ContainsKey("xlink:href"))
                {
                    var ref_id = grad.Attributes["xlink:href"];
                    if (ref_id.StartsWith("#"))
                    {
                        ref_id = ref_id.Substring(1);
                    }
                    if (defsElements.ContainsKey(ref_id))
                    {
                        childrens = defsElements[ref_id].Childs;
                    }
                }
                foreach (var node in childrens)
                {
                    if (node.Tag == "stop")
                    {
                        fill.Stops.Add(new GradientFillStop(GetStopColor(node.Attributes), GetColorOffset(node.Attributes)));
                    }
                }
                if (fill != null && fill.Stops.Count > 1) return fill;
            }
        }
        return FillPattern.Transparent;
    }

    /// <summary>
    /// Walks the whole tree, not only defs elements. A later element with a repeated id replaces
    /// the earlier one.
    /// </summary>
    private void ScanDefs(XmlElement defs)
    {
        if (!string.IsNullOrEmpty(defs.Id))
        {
            defsElements[defs.Id] = defs;
        }
        foreach (var e in defs.Childs)
        {
            ScanDefs(e);
        }
    }

    /// <summary>
    /// Splitting at ')' turns "translate(10,20) scale(2)" into "translate(10,20" and " scale(2".
    /// Each piece's matrix is multiplied on the left of what has accumulated so far, working from
    /// left to right.
    /// </summary>
    public AffineTransform ParseTransform(string text)
    {
        string[] trans = text.Trim(' ', '\t', '\n', '\r').Split(new char[] { ')' }, StringSplitOptions.RemoveEmptyEntries);
        AffineTransform transform= AffineTransform.CreateIdentity();
        foreach (var t in trans)
        {
            transform=ParseTransform(transform,t);
        }
        return transform;
    }

    /// <summary>
    /// Unknown command names leave the transform unchanged. translate with one value uses y=0, and
    /// scale with one value is uniform. rotate converts a unitless angle from degrees to radians,
    /// rotates about an optional centre that defaults to the origin, and skips a zero angle. The
    /// skew commands pass the ParseAngle value through unchanged.
    /// </summary>
    private AffineTransform ParseTransform(AffineTransform transform, string text)
    {
        string[] pars = text.Split('(');
        string[] p = pars[1].Split(new char[] { ' ', ',', '\t', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
        string cmd = pars[0].Trim(' ', '\t', '\n', '\r');
        switch (cmd)
        {
            case "translate":
                {
                    double x = 0, y = 0;
                    if (p.Length > 0)
                    {
                        x = ParseDouble(p[0]);
                        if (p.Length > 1)
                        {
                            y = ParseDouble(p[1]);
                        }
                        transform = AffineTransform.CreateTranslateTransform(new Vector2D(x, y)) * transform;
                    }
                    break;
                }
            case "rotate":
                {
                    double angle = 0, x = 0, y = 0;
                    if (p.Length > 0)
                    {
                        angle = ParseAngle(p[0]) * Math.PI / 180.0;
                        if (p.Length > 1)
                        {
                            x = ParseDouble(p[1]);
                            if (p.Length > 2)
                            {
                                y = ParseDouble(p[2]);
                            }
                        }
                        if (angle != 0)
                        {
                            transform = AffineTransform.CreateRotateTransform(new Vector2D(x, y), angle) * transform;
                        }
                    }
                    break;
                }
            case "scale":
                {
                    double sx = 0, sy = 1;
                    if (p.Length > 0)
                    {
                        sx = ParseDouble(p[0]);
                        if (p.Length > 1)
                        {
                            sy = ParseDouble(p[1]);
                        }
                        else
                        {
                            sy = sx;
                        }
                        transform = AffineTransform.CreateScaleTransform(new Vector2D(sx, sy)) * transform;
                    }
                    break;
                }
            case "skewX":
                {
                    if (p.Length > 0)
                    {
                        transform = AffineTransform.CreateSkewTransform(ParseAngle(p[0]), 0) * transform;
                    }
                    break;
                }
            case "skewY":
                {
                    if (p.Length > 0)
                    {
                        var angle = ParseAngle(p[0]);
                        transform = AffineTransform.CreateSkewTransform(0, angle) * transform;
                    }
                    break;
                }
            case "matrix":
                {
                    // Missing values keep their identity defaults, and at least two values are
                    // needed before anything is applied. The SVG order a b c d e f is passed as
                    // (a, c, e, b, d, f): matrix(1 0 0 1 5 6) becomes
                    // AffineTransform(1,0,5,0,1,6).
                    double m11 = 1, m21 = 0, m12 = 0, m22 = 1, m13 = 0, m23 = 0;
                    if (p.Length > 0)
                    {
                        m11 = ParseDouble(p[0]);
                        if (p.Length > 1)
                        {
                            m21 = ParseDouble(p[1]);
                            if (p.Length > 2)
                            {
                                m12 = ParseDouble(p[2]);
                                if (p.Length > 3)
                                {
                                    m22 = ParseDouble(p[3]);
                                    if (p.Length > 4)
                                    {
                                        m13 = ParseDouble(p[4]);
                                        if (p.Length > 5)
                                        {
                                            m23 = ParseDouble(p[5]);
                                        }
                                    }
                                }
                            }
                            // reverted matrix
                            transform = new AffineTransform(m11, m12, m13, m21, m22, m23) * transform;
                        }
                    }
                    break;
                }
        }
        return transform;
    }

    /// <summary>
    /// Without a transform attribute, the current transform is returned unchanged. Otherwise the
    /// parsed matrix is multiplied on the left of the current one.
    /// </summary>
    public AffineTransform GetTransform(Dictionary<string, string> attrs, AffineTransform currentTransform)
    {
        AffineTransform transform = currentTransform;
        if (attrs.ContainsKey("transform"))
        {
            transform = ParseTransform(attrs["transform"]) * currentTransform;
        }
        return transform;
    }

    /// <summary>
    /// Works on a clone, so the parent's style object is never changed. Presentation attributes are
    /// applied first and style declarations second, so fill="red" with style="fill:blue" ends up
    /// blue.
    /// </summary>
    private SvgStyle GetStyle(Dictionary<string, string> attrs, SvgStyle currentStyle)
    {
        SvgStyle gs = currentStyle.Clone();

        ApplyStyle(gs, attrs);

        if (attrs.ContainsKey("style"))
        {
            ApplyStyle(gs, ParseStyle(attrs["style"]));
        }
        return gs;
    }

    /// <summary>
    /// Keys are lowercased and trimmed, and values are trimmed. A repeated key keeps its last
    /// value. Only the text between the first and second colon becomes the value.
    /// </summary>
    private Dictionary<string, string> ParseStyle(string text)
    {
        string[] pairs = text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        Dictionary<string, string> style = new Dictionary<string, string>();
        foreach (string p in pairs)
        {
            var d = p.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
            var key = d.Length > 0 ? d[0].ToLower().Trim() : "";
            var value = d.Length > 1 ? d[1].Trim() : "";
            style[key] = value;
        }
        return style;
    }

    /// <summary>
    /// Only keys that are present change the style. Opacities are plain numbers, and a stroke-width
    /// percentage resolves against ViewBox.Width. stroke-dasharray "none" in any case means solid.
    /// Only the exact values "bold" and "italic" set their flags, so font-weight "700" leaves
    /// IsBold false.
    /// </summary>
    private void ApplyStyle(SvgStyle style, Dictionary<string, string> args)
    {
        if (args.ContainsKey("fill"))
        {
            style.Fill = Trim(args["fill"]);
        }
        if (args.ContainsKey("fill-opacity"))
        {
            style.FillOpacity = ParseDouble(args["fill-opacity"]);
        }
        if (args.ContainsKey("stroke"))
        {
            style.Stroke = Trim(args["stroke"]);
        }
        if (args.ContainsKey("stroke-opacity"))
        {
            style.StrokeOpacity = ParseDouble(args["stroke-opacity"]);
        }
        if (args.ContainsKey("stroke-width"))
        {
            style.StrokeWidth = ParseDoubleWithUnit(args["stroke-width"], range: ViewBox.Width);
        }
        if (args.ContainsKey("stroke-linejoin"))
        {
            style.StrokeLineJoin = ParseStrokeJoin(args["stroke-linejoin"]);
        }
        if (args.ContainsKey("stroke-linecap"))
        {
            style.StrokeLineCap = ParseStrokeCap(args["stroke-linecap"]);
        }
        if (args.ContainsKey("stroke-dasharray"))
        {
            var ds = args["stroke-dasharray"];
            if (ds.ToLower() == "none")
            {
                style.StrokePattern = LinePattern.Solid;
            }
            else
            {
                style.StrokePattern = new LinePattern(ParseDoubles(ds).ToArray());
            }
        }
        if (args.ContainsKey("font-family"))
        {
            style.FontFamily = args["font-family"];
        }
        if (args.ContainsKey("font-size"))
        {
            //measures of length use, and if a unitless value is provided, the current user coordinate system establishes the unit
            style.FontSize = ParseDoubleWithUnit(args["font-size"]);
        }
        if (args.ContainsKey("font-weight"))
        {
            style.IsBold= args["font-weight"] == "bold";
        }
        if (args.ContainsKey("font-style"))
        {
            style.IsItalic = args["font-style"] == "italic";
        }
        if (args.ContainsKey("text-anchor"))
        {
            style.TextAnchor = ParseTextAnchor(args["text-anchor"]);
        }
        if (args.ContainsKey("vertical-align"))
        {
            style.VerticalAlign = ParseDoubleWithUnit(args["vertical-align"]);
        }
    }

    /// <summary>
    /// Values other than start, middle and end fall back to Center.
    /// </summary>
    TextAlign ParseTextAnchor(string value)
    {
        switch (value)
        {
            case "start":
                return TextAlign.Left;
            case "middle":
                return TextAlign.Center;
            case "end":
                return TextAlign.Right;
            default:
                return TextAlign.Center;
        }
    }

    /// <summary>
    /// Unrecognised values fall back to Butt.
    /// </summary>
    StrokeCap ParseStrokeCap(string value)
    {
        switch (value)
        {
            case "round":
                return StrokeCap.Round;
            case "butt":
                return StrokeCap.Butt;
            case "square":
                return StrokeCap.Square;
            default:
                return StrokeCap.Butt;
        }
    }

    /// <summary>
    /// Unrecognised values fall back to Miter.
    /// </summary>
    StrokeJoin ParseStrokeJoin(string value)
    {
        switch (value)
        {
            case "round":
                return StrokeJoin.Round;
            case "miter":
                return StrokeJoin.Miter;
            case "bevel":
                return StrokeJoin.Bevel;
            default:
                return StrokeJoin.Miter;
        }
    }

    /// <summary>
    /// Null and empty input both give "", so callers never receive null.
    /// </summary>
    private string Trim(string text)
    {
        return !string.IsNullOrEmpty(text) ? text.Trim(' ', '\t', '\n', '\r') : "";
    }

    /// <summary>
    /// The gradient id is the text between "url(#" and the first ')', trimmed. Alpha is rounded
    /// here, not truncated as in MakeFill, so opacity 0.5 on alpha 255 gives Math.Round(127.5) =
    /// 128. "none" gives Transparent.
    /// </summary>
    private FillPattern FillParse(string text, double opacity, Rectangle2D boundingBox, AffineTransform transform)
    {
        var value = Trim(text);
        if (value.StartsWith("url(#"))
        {
            var clr = value.Substring(5, value.IndexOf(')') - 5).Trim();
            return MakeGradient(clr, boundingBox, transform);
        }
        if (value != "none")
        {
            var color = ParseColor(value);
            return new SolidFill(Color.FromArgb((byte)Math.Round(color.A * opacity), color.R, color.G, color.B));
        }
        return FillPattern.Transparent;
    }

    /// <summary>
    /// A stop-color attribute takes priority; style declarations are parsed only when it is absent.
    /// The colour defaults to black and stays black for "none". stop-opacity is applied only from
    /// the same source as stop-color: an opaque colour with stop-opacity 0.25 gets alpha
    /// round(63.75) = 64.
    /// </summary>
    private Color GetStopColor(Dictionary<string, string> attr)
    {
        Color color = Color.Black;
        var stopAttributes = attr;
        if (attr.ContainsKey("stop-color"))
        {
            stopAttributes = attr;
        }
        else
        if (attr.ContainsKey("style"))
        {
            stopAttributes = ParseStyle(attr["style"]);
        }

        if (stopAttributes.ContainsKey("stop-color"))
        {
            var c = stopAttributes["stop-color"];
            if (c != "none")
            {
                color = ColorUtilities.GetColorFromName(c);
            }
            if (stopAttributes.ContainsKey("stop-opacity"))
            {
                color = Color.FromArgb((byte)Math.Round(color.A * ParseDouble(stopAttributes["stop-opacity"])), color.R, color.G, color.B);
            }
        }

        return color;
    }

    /// <summary>
    /// With range 1, "50%" gives 50×0.01 = 0.5, the same as "0.5". A missing offset means 0.
    /// </summary>
    private double GetColorOffset(Dictionary<string, string> attr, double range = 1)
    {
        if (attr.ContainsKey("offset"))
        {
            return ParseDoubleWithUnit(attr["offset"], range);
        }
        return 0;
    }

    /// <summary>
    /// Any exception from the colour name lookup yields black. "none" yields Transparent, and null
    /// is turned into "" by Trim before the lookup.
    /// </summary>
    private Color ParseColor(string text)
    {
        string v = Trim(text);
        if (v != "none")
        {
            try
            {
                return ColorUtilities.GetColorFromName(v);
            }
            catch
            {
                return Color.Black;
            }
        }
        return Color.Transparent;
    }

    /// <summary>
    /// Missing attributes give 0. Percentages resolve against the view box: "50%" with
    /// ViewBox.Width 200 gives 50×(0.01×200) = 100.
    /// </summary>
    private Vector2D GetVector(Dictionary<string, string> attr, string xName, string yName)
    {
        double px = GetDouble(attr, xName, 0, range: ViewBox.Width, isRelative: false);
        double py = GetDouble(attr, yName, 0, range: ViewBox.Height, isRelative: false);
        return new Vector2D(px, py);
    }

    /// <summary>
    /// Returns defValue only when the attribute is absent. A present but unparseable value gives 0,
    /// not the default.
    /// </summary>
    private double GetDouble(Dictionary<string, string> attr, string name, double defValue = 0, double range = 1, bool isRelative = false)
    {
        if (attr.ContainsKey(name))
        {
            return ParseDoubleWithUnit(attr[name], range, isRelative);
        }
        return defValue;
    }

    /// <summary>
    /// When there is no id attribute, MoveToAttribute leaves the reader where it was, and the name
    /// check decides whether a value is returned.
    /// </summary>
    string ReadId(XmlReader reader)
    {
        reader.MoveToAttribute("id");
        if (reader.Name == "id")
        {
            return reader.Value;
        }
        return "";
    }

    /// <summary>
    /// Keys are qualified names such as "xlink:href". The reader is left positioned on the last
    /// attribute.
    /// </summary>
    private Dictionary<string, string> ReadAttributes(XmlReader reader)
    {
        Dictionary<string, string> attrs = new Dictionary<string, string>();
        while (reader.MoveToNextAttribute())
        {
            attrs[reader.Name] = reader.Value;
        }
        return attrs;
    }

    /// <summary>
    /// Reads up to four numbers and sets each missing one to 0, so "0 0 100" gives height 0.
    /// </summary>
    private Rectangle2D ParseViewBox(string text)
    {
        string[] values = text.Trim(' ', '\t', '\n', '\r').Split(new char[] { ' ', '\t', '\n', '\r', ',' }, StringSplitOptions.RemoveEmptyEntries);
        double x = 0, y = 0, width = 0, height = 0;
        if (values.Length > 0)
        {
            x = ParseDoubleWithUnit(values[0]);
            if (values.Length > 1)
            {
                y = ParseDoubleWithUnit(values[1]);
                if (values.Length > 2)
                {
                    width = ParseDoubleWithUnit(values[2]);
                    if (values.Length > 3)
                    {
                        height = ParseDoubleWithUnit(values[3]);
                    }
                }
            }
        }
        return new Rectangle2D(x, y, width, height);
    }

    /// <summary>
    /// A unit is looked for only when the last character is not a digit; Replace then removes every
    /// occurrence of the matched suffix. Text that fails to parse gives 0. With range 200, "50%"
    /// gives 100 whether or not isRelative is set. A plain "2" gives 400 when isRelative is true
    /// and 2 otherwise. "ex" multiplies by contentHeight.
    /// </summary>
    public double ParseDoubleWithUnit(string val, double range = 1, bool isRelative = false)
    {
        var floatValue = val;
        double scale = 1.0f;

        floatValue = Trim(floatValue);
        if (floatValue == "")
        {
            floatValue = "0";
        }

        var value = 0.0;
        var measureEntered = floatValue.Length > 0 && (!char.IsDigit(floatValue[floatValue.Length - 1]));
        if (measureEntered)
        {
            for (int i = 0; i < units.Length; i++)
            {
                if (floatValue.EndsWith(units[i]))
                {
                    floatValue = floatValue.Replace(units[i], "");
                    if (units[i] == "%")
                    {
                        //relative in percent
                        scale = isRelative ? unitScale[i] : unitScale[i] * range;
                        break;
                    }
                    else if (units[i] == "ex")
                    {
                        // relative to the content height
                        scale = contentHeight;
                        break;
                    }
                    else
                    {
                        // absolute units
                        scale = unitScale[i];
                        break;
                    }
                }
            }
        }
        // The empty culture name gives the invariant culture, so parsing does not depend on the
        // machine's locale.
        double.TryParse(floatValue, System.Globalization.NumberStyles.Any, new CultureInfo("") { NumberFormat = { NumberDecimalSeparator = "." } }, out value);
        return value * scale * (isRelative? range:1);
    }

    /// <summary>
    /// A "deg" suffix converts to radians, a "rad" suffix is stripped, and any other text is
    /// returned as the plain number.
    /// </summary>
    public double ParseAngle(string val)
    {
        val = val.Trim(' ', '\t', '\n', '\r');
        if (val.EndsWith("deg"))
        {
            return ParseDouble(val.Substring(0, val.IndexOf("deg"))) * Math.PI / 180.0;
        }
        else if (val.EndsWith("rad"))
        {
            return ParseDouble(val.Substring(0, val.IndexOf("rad")));
        }
        else if (val.EndsWith("grad"))
        {
            return ParseDouble(val.Substring(0, val.IndexOf("grad")));
        }
        else
        {
            return ParseDouble(val);
        }
    }

    /// <summary>
    /// Whitespace is trimmed. Empty or unparseable text gives 0, and the invariant culture with a
    /// '.' separator is used for parsing.
    /// </summary>
    public double ParseDouble(string val)
    {
        val = val.Trim(' ', '\t', '\n', '\r');
        if (String.IsNullOrEmpty(val))
        {
            val = "0";
        }
        double value;

        Double.TryParse(val, System.Globalization.NumberStyles.Any, new CultureInfo("") { NumberFormat = { NumberDecimalSeparator = "." } }, out value);
        return value;
    }

    /// <summary>
    /// If parsing throws for any reason, it is retried once with every `"&amp;` replaced by `"`, so
    /// href="&amp;x" becomes href="x". A second failure propagates to the caller.
    /// </summary>
    static XmlElement ReadSVG(string svg)
    {
        try
        {
            using (XmlReader xr = XmlReader.Create(new StringReader(svg), XmlSetting()))
            {
                return ReadSVG(xr);
            }
        }
        catch
        {
            svg = svg.Replace("\"&", "\"");
            using (XmlReader xr = XmlReader.Create(new StringReader(svg), XmlSetting()))
            {
                return ReadSVG(xr);
            }
        }
    }

    static XmlElement ReadSVG(Stream stream)
    {
        using (XmlReader xr = XmlReader.Create(stream, XmlSetting()))
        {
            return ReadSVG(xr);
        }
    }

    /// <summary>
    /// DTDs are ignored, while whitespace, comments and processing instructions are skipped. Auto
    /// conformance also accepts fragments.
    /// </summary>
    static XmlReaderSettings XmlSetting()
    {
        return new XmlReaderSettings
        {
            DtdProcessing = DtdProcessing.Ignore,
            IgnoreWhitespace = true,
            IgnoreComments = true,
            IgnoreProcessingInstructions = true,
            ConformanceLevel = ConformanceLevel.Auto
        };
    }

    /// <summary>
    /// Skips to the first element whose qualified name is exactly "svg" and returns null when there
    /// is none, which leaves the converter with no image.
    /// </summary>
    static XmlElement ReadSVG(XmlReader reader)
    {
        if (reader.ReadToFollowing("svg"))
        {
            var result = new XmlElement("svg");
            result.Read(reader,false);
            return result;
        }
        return null;
    }
}
