using System.Runtime.InteropServices.JavaScript;

namespace Belrelio.Drawing.Blazor;

/// <summary>HTML canvas API.</summary>
public sealed class HtmlCanvas
{
    /// <summary>CanvasRenderingContext2D.</summary>
    /// <param name="canvasId">The Canvas id to use</param>
    public void SetContext(string canvasId) => HtmlCanvasInterop.CanvasSetContext(canvasId);

    /// <summary>The fill() method fills the current drawing (path).</summary>
    public void Fill() => HtmlCanvasInterop.CanvasFill();

    /// <summary>The stroke() method actually draws the path.</summary>
    public void Stroke() => HtmlCanvasInterop.CanvasStroke();

    /// <summary>The beginPath() method begins a path, or resets the current path.</summary>
    public void BeginPath() => HtmlCanvasInterop.CanvasBeginPath();

    /// <summary>The ellipse() method adds an elliptical arc to the current path.</summary>
    /// <param name="x">centre of ellipse on the x axis.</param>
    /// <param name="y">centre of ellipse on the y axis.</param>
    /// <param name="radiusX">The ellipse's major-axis radius. Accepts negative values.</param>
    /// <param name="radiusY">The ellipse's minor-axis radius. Accepts negative values.</param>
    /// <param name="rotation">The rotation for this ellipse, expressed in radians.</param>
    /// <param name="startAngle">The starting angle, in radians.</param>
    /// <param name="endAngle">The ending angle, in radians.</param>
    public void Ellipse(float x, float y, float radiusX, float radiusY, float rotation, float startAngle, float endAngle) => HtmlCanvasInterop.CanvasEllipse(x, y, radiusX, radiusY, rotation, startAngle, endAngle);

    /// <summary>The fillRect() method draws a "filled" rectangle.</summary>
    /// <param name="x">x-coordinate of the upper-left corner of the rectangle</param>
    /// <param name="y">y-coordinate of the upper-left corner of the rectangle</param>
    /// <param name="width">width of the rectangle</param>
    /// <param name="height">height of the rectangle</param>
    public void FillRect(float x, float y, float width, float height) => HtmlCanvasInterop.CanvasFillRect(x, y, width, height);

    /// <summary>The strokeRect() method draws a rectangle (no fill).</summary>
    /// <param name="x">x-coordinate of the upper-left corner of the rectangle</param>
    /// <param name="y">y-coordinate of the upper-left corner of the rectangle</param>
    /// <param name="width">width of the rectangle</param>
    /// <param name="height">height of the rectangle</param>
    public void StrokeRect(float x, float y, float width, float height) => HtmlCanvasInterop.CanvasStrokeRect(x, y, width, height);

    /// <summary>The clearRect() method clears the specified pixels within a given rectangle.</summary>
    /// <param name="x">x-coordinate of the upper-left corner of the rectangle</param>
    /// <param name="y">y-coordinate of the upper-left corner of the rectangle</param>
    /// <param name="width">width of the rectangle</param>
    /// <param name="height">height of the rectangle</param>
    public void ClearRect(float x, float y, float width, float height) => HtmlCanvasInterop.CanvasClearRect(x, y, width, height);

    /// <summary>The closePath() method closes the current sub-path.</summary>
    public void ClosePath() => HtmlCanvasInterop.CanvasClosePath();

    /// <summary>The moveTo() method moves the path to the specified point in the canvas, without creating a line.</summary>
    /// <param name="x">The x-axis moves (horizontally)</param>
    /// <param name="y">The y-axis moves (vertically)</param>
    public void MoveTo(float x, float y) => HtmlCanvasInterop.CanvasMoveTo(x, y);

    /// <summary>The lineTo() method adds a straight line to the path.</summary>
    /// <param name="x">The x-axis along the line</param>
    /// <param name="y">The y-axis along the line</param>
    public void LineTo(float x, float y) => HtmlCanvasInterop.CanvasLineTo(x, y);

    /// <summary>The bezierCurveTo() method adds a cubic Bézier curve to the current path.</summary>
    /// <param name="cp1x">The x-axis. Bézier control point.</param>
    /// <param name="cp1y">The y-axis. Bézier control point.</param>
    /// <param name="cp2x">The x-axis. Bézier control point.</param>
    /// <param name="cp2y">The y-axis. Bézier control point.</param>
    /// <param name="x">The x-ends at.</param>
    /// <param name="y">The y-ends at.</param>
    public void BezierCurveTo(float cp1x, float cp1y, float cp2x, float cp2y, float x, float y) => HtmlCanvasInterop.CanvasBezierCurveTo(cp1x, cp1y, cp2x, cp2y, x, y);

    /// <summary>The quadraticCurveTo() method adds a quadratic Bézier curve to the current path.</summary>
    /// <param name="cpx">The x-axis of the Bézier control point.</param>
    /// <param name="cpy">The y-axis of the Bézier control point.</param>
    /// <param name="x">The x-axis of the ending point.</param>
    /// <param name="y">The y-axis of the ending point.</param>
    public void QuadraticCurveTo(float cpx, float cpy, float x, float y) => HtmlCanvasInterop.CanvasQuadraticCurveTo(cpx, cpy, x, y);

    /// <summary>The fillStyle-property specifies the fill color to use inside shapes. Default: #000000.</summary>
    /// <param name="defaultFillColor">Fill color.</param>
    public void FillStyle(string defaultFillColor) => HtmlCanvasInterop.CanvasFillStyle(defaultFillColor);

    /// <summary>The strokeStyle-property specifies the color to use for the outlines of shapes. Default: #000000.</summary>
    /// <param name="defaultBorderColor">Border color.</param>
    public void StrokeStyle(string defaultBorderColor) => HtmlCanvasInterop.CanvasStrokeStyle(defaultBorderColor);

    /// <summary>The lineWidth property specifies the current line width, in pixels.</summary>
    /// <param name="defaultBorderThickness">Border thickness.</param>
    public void LineWidth(float defaultBorderThickness) => HtmlCanvasInterop.CanvasLineWidth(defaultBorderThickness);

    /// <summary>The transform() method multiplies the current transformation matrix for the drawing.</summary>
    /// <param name="a">Horizontal scaling. A value of 1 is no scaling. Units in pixels.</param>
    /// <param name="b">Horizontal skewing. Note: A value of 0 is no skewing. Units in pixels.</param>
    /// <param name="c">Vertical skewing. Note: A value of 0 is no skewing.</param>
    /// <param name="d">Vertical scaling. A value of 1 is no scaling. Units in pixels.</param>
    /// <param name="e">Horizontal moving.Units in pixels.</param>
    /// <param name="f">Vertical moving. Units in pixels.</param>
    public void Transform(float a, float b, float c, float d, float e, float f) => HtmlCanvasInterop.CanvasTransform(a, b, c, d, e, f);
    /// <summary>
    /// Replaces the current transform instead of multiplying into it, unlike Transform. It takes
    /// the same parameters a to f.
    /// </summary>
    public void SetTransform(float a, float b, float c, float d, float e, float f) => HtmlCanvasInterop.CanvasSetTransform(a, b, c, d, e, f);


    /// <summary>Set global transparency rate for following render operations</summary>
    /// <param name="alpha">Value between 0.0 (transparent) to 1.0 (opaque)</param>
    public void SetAlpha(float alpha) => HtmlCanvasInterop.CanvasSetAlpha(alpha);

    /// <summary>
    /// Save pushes the canvas state onto the canvas stack, and Restore pops it, so calls must be
    /// paired.
    /// </summary>
    public void Save() => HtmlCanvasInterop.CanvasSave();
    public void Restore() => HtmlCanvasInterop.CanvasRestore();

    /// <summary>
    /// Takes the CSS text alignment keyword as a string, for example "center".
    /// </summary>
    public void TextAlign(string textAlign) => HtmlCanvasInterop.CanvasTextAlign(textAlign);

    public void FillText(string text, float x, float y) => HtmlCanvasInterop.CanvasFillText(text, x, y);

    /// <summary>
    /// Takes a CSS font shorthand string, for example "12px sans-serif".
    /// </summary>
    public void Font(string font) => HtmlCanvasInterop.CanvasFont(font);
}
