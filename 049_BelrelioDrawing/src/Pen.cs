namespace Belrelio.Drawing
{
    /// <summary>
    /// Defines properties for pen.
    /// </summary>
    public class Pen
    {
        /// <summary>
        /// Pen that doesn't draw anything.
        /// </summary>
        public static readonly Pen Transparent = new Pen(
            FillPattern.Transparent, 0, LinePattern.Solid, 0, Drawing.StrokeCap.Round, Drawing.StrokeJoin.Round);

        /// <summary>
        /// Black.
        /// </summary>
        public static readonly Pen Black = new Pen(
            FillPattern.Black, 1, LinePattern.Solid, 0, Drawing.StrokeCap.Round, Drawing.StrokeJoin.Round);

        /// <summary>
        /// Black, one unit wide and solid: the pen used where a shape names none.
        /// </summary>
        public static readonly Pen DefaultBlackPen = Black;

        /// <summary>
        /// White.
        /// </summary>
        public static readonly Pen White = new Pen(
            FillPattern.White, 1, LinePattern.Solid, 0, Drawing.StrokeCap.Round, Drawing.StrokeJoin.Round);

        /// <summary>
        /// Red.
        /// </summary>
        public static readonly Pen Red = new Pen(
            FillPattern.Red, 1, LinePattern.Solid, 0, Drawing.StrokeCap.Round, Drawing.StrokeJoin.Round);

        /// <summary>
        /// Blue.
        /// </summary>
        public static readonly Pen Blue = new Pen(
            FillPattern.Blue, 1, LinePattern.Solid, 0, Drawing.StrokeCap.Round, Drawing.StrokeJoin.Round);

        /// <summary>
        /// Light gray.
        /// </summary>
        public static readonly Pen LightGray = new Pen(
            FillPattern.LightGray, 1, LinePattern.Solid, 0, Drawing.StrokeCap.Round, Drawing.StrokeJoin.Round);

        /// <summary>
        /// Dark gray.
        /// </summary>
        public static readonly Pen DarkGray = new Pen(
            FillPattern.DarkGray, 1, LinePattern.Solid, 0, Drawing.StrokeCap.Round, Drawing.StrokeJoin.Round);

        /// <summary>
        /// Initializes a new instance of the <see cref="Pen"/> class.
        /// </summary>
        /// <param name="stroke">Stroke brush.</param>
        /// <param name="strokeWidth">Stroke width.</param>
        public Pen(FillPattern stroke, double strokeWidth = 1)
            : this(stroke, strokeWidth, LinePattern.Solid, 0, Drawing.StrokeCap.Round, Drawing.StrokeJoin.Round)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Pen"/> class.
        /// </summary>
        /// <param name="stroke">Stroke brush.</param>
        /// <param name="strokeWidth">Stroke width.</param>
        /// <param name="strokePattern">Stroke pattern.</param>
        /// <param name="strokePatternOffset">Stroke pattern offset.</param>
        /// <param name="strokeCap">Stroke cap.</param>
        /// <param name="strokeJoin">Stroke join.</param>
        public Pen(
            FillPattern stroke, double strokeWidth, LinePattern strokePattern,
            double strokePatternOffset = 0,
            StrokeCap strokeCap = Drawing.StrokeCap.Round, StrokeJoin strokeJoin = Drawing.StrokeJoin.Round)
        {
            // All properties are get-only, so a Pen never changes after construction. That is what
            // lets the shared static pens be reused.
            this.Stroke = stroke;
            this.StrokeWidth = strokeWidth;
            this.StrokePattern = strokePattern;
            this.StrokePatternOffset = strokePatternOffset;
            this.StrokeJoin = strokeJoin;
            this.StrokeCap = strokeCap;
        }

        /// <summary>
        /// Gets stroke brush.
        /// </summary>
        /// <value>Stroke brush.</value>
        public FillPattern Stroke { get; }

        /// <summary>
        /// Gets stroke width.
        /// </summary>
        /// <value>Stroke width.</value>
        public double StrokeWidth { get; }

        /// <summary>
        /// Gets stroke pattern.
        /// </summary>
        /// <value>Stroke pattern.</value>
        public LinePattern StrokePattern { get; }

        /// <summary>
        /// Gets stroke pattern offset.
        /// </summary>
        /// <value>Stroke pattern offset.</value>
        public double StrokePatternOffset { get; }

        /// <summary>
        /// Gets stroke cap.
        /// </summary>
        /// <value>Stroke cap.</value>
        public StrokeCap StrokeCap { get; }

        /// <summary>
        /// Gets stroke join.
        /// </summary>
        /// <value>Stroke join.</value>
        public StrokeJoin StrokeJoin { get; }

        /// <summary>
        /// Determines whether pen is transparent.
        /// </summary>
        /// <param name="pen">Pen to check.</param>
        /// <returns>
        /// <see langword="true"/> if is transparent; otherwise,
        /// <see langword="false"/>.
        /// </returns>
        public static bool IsPenTransparent(Pen pen) =>
            pen == null || pen.StrokeWidth == 0 || FillPattern.IsFillTransparent(pen.Stroke);
    }
}
