#pragma warning disable

namespace Belrelio.Drawing.Blazor
{
    [global::System.Runtime.Versioning.SupportedOSPlatform("browser")]
    internal static partial class HtmlCanvasInterop
    {
        /// <summary>
        /// The id crosses unchanged as a JavaScript string, and this is the only method that names
        /// a canvas, so it belongs before the drawing calls that follow it.
        /// </summary>
        [global::System.Runtime.InteropServices.JavaScript.JSImport("canvas_setContext", "HtmlCanvasInterop")]
        internal static partial void CanvasSetContext(string canvasId);

        [global::System.Runtime.InteropServices.JavaScript.JSImport("canvas_fill", "HtmlCanvasInterop")]
        internal static partial void CanvasFill();

        [global::System.Runtime.InteropServices.JavaScript.JSImport("canvas_stroke", "HtmlCanvasInterop")]
        internal static partial void CanvasStroke();

        [global::System.Runtime.InteropServices.JavaScript.JSImport("canvas_beginPath", "HtmlCanvasInterop")]
        internal static partial void CanvasBeginPath();

        /// <summary>
        /// The seven floats are passed by position as JavaScript numbers, so their order must match
        /// the parameters of canvas_ellipse; swapping, say, rotation and startAngle compiles
        /// without complaint.
        /// </summary>
        [global::System.Runtime.InteropServices.JavaScript.JSImport("canvas_ellipse", "HtmlCanvasInterop")]
        internal static partial void CanvasEllipse(float x, float y, float radiusX, float radiusY, float rotation, float startAngle, float endAngle);

        [global::System.Runtime.InteropServices.JavaScript.JSImport("canvas_fillRect", "HtmlCanvasInterop")]
        internal static partial void CanvasFillRect(float x, float y, float width, float height);

        [global::System.Runtime.InteropServices.JavaScript.JSImport("canvas_strokeRect", "HtmlCanvasInterop")]
        internal static partial void CanvasStrokeRect(float x, float y, float width, float height);

        [global::System.Runtime.InteropServices.JavaScript.JSImport("canvas_clearRect", "HtmlCanvasInterop")]
        internal static partial void CanvasClearRect(float x, float y, float width, float height);

        [global::System.Runtime.InteropServices.JavaScript.JSImport("canvas_closePath", "HtmlCanvasInterop")]
        internal static partial void CanvasClosePath();

        [global::System.Runtime.InteropServices.JavaScript.JSImport("canvas_moveTo", "HtmlCanvasInterop")]
        internal static partial void CanvasMoveTo(float x, float y);

        [global::System.Runtime.InteropServices.JavaScript.JSImport("canvas_lineTo", "HtmlCanvasInterop")]
        internal static partial void CanvasLineTo(float x, float y);

        [global::System.Runtime.InteropServices.JavaScript.JSImport("canvas_bezierCurveTo", "HtmlCanvasInterop")]
        internal static partial void CanvasBezierCurveTo(float cp1x, float cp1y, float cp2x, float cp2y, float x, float y);

        [global::System.Runtime.InteropServices.JavaScript.JSImport("canvas_quadraticCurveTo", "HtmlCanvasInterop")]
        internal static partial void CanvasQuadraticCurveTo(float cpx, float cpy, float x, float y);

        /// <summary>
        /// The color passes through as a plain string with no parsing on the C# side, so its format
        /// is whatever the module accepts.
        /// </summary>
        [global::System.Runtime.InteropServices.JavaScript.JSImport("canvas_fillStyle", "HtmlCanvasInterop")]
        internal static partial void CanvasFillStyle(string defaultFillColor);

        [global::System.Runtime.InteropServices.JavaScript.JSImport("canvas_strokeStyle", "HtmlCanvasInterop")]
        internal static partial void CanvasStrokeStyle(string defaultBorderColor);

        [global::System.Runtime.InteropServices.JavaScript.JSImport("canvas_lineWidth", "HtmlCanvasInterop")]
        internal static partial void CanvasLineWidth(float defaultBorderThickness);

        /// <summary>
        /// This export and canvas_setTransform take the same six matrix values, a through f, but
        /// are separate functions, so picking the wrong one goes unnoticed here.
        /// </summary>
        [global::System.Runtime.InteropServices.JavaScript.JSImport("canvas_transform", "HtmlCanvasInterop")]
        internal static partial void CanvasTransform(float a, float b, float c, float d, float e, float f);

        /// <summary>
        /// Nothing here pairs CanvasSave with CanvasRestore, so balancing them is left to the
        /// caller.
        /// </summary>
        [global::System.Runtime.InteropServices.JavaScript.JSImport("canvas_save", "HtmlCanvasInterop")]
        internal static partial void CanvasSave();

        [global::System.Runtime.InteropServices.JavaScript.JSImport("canvas_restore", "HtmlCanvasInterop")]
        internal static partial void CanvasRestore();

        [global::System.Runtime.InteropServices.JavaScript.JSImport("canvas_setAlpha", "HtmlCanvasInterop")]
        internal static partial void CanvasSetAlpha(float alpha);

        [global::System.Runtime.InteropServices.JavaScript.JSImport("canvas_setTransform", "HtmlCanvasInterop")]
        internal static partial void CanvasSetTransform(float a, float b, float c, float d, float e, float f);

        [global::System.Runtime.InteropServices.JavaScript.JSImport("canvas_textAlign", "HtmlCanvasInterop")]
        internal static partial void CanvasTextAlign(string textAlign);

        /// <summary>
        /// This call carries no font or alignment, so any it uses must come from earlier CanvasFont
        /// and CanvasTextAlign calls.
        /// </summary>
        [global::System.Runtime.InteropServices.JavaScript.JSImport("canvas_fillText", "HtmlCanvasInterop")]
        internal static partial void CanvasFillText(string text, float x, float y);

        [global::System.Runtime.InteropServices.JavaScript.JSImport("canvas_font", "HtmlCanvasInterop")]
        internal static partial void CanvasFont(string font);
    }
}
