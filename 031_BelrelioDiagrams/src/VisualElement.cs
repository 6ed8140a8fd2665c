/*
 * Gives drawing elements their shared look (stroke, opacity, shadow, sketch), each property stored
 * through its own automated property key, and turns a request for a visual into painting.
 * GetVisual records into a VisualDrawingContext, wrapping the virtual Draw between StartElement
 * and EndElement. Draw opens an opacity layer, lets DrawContent paint the figure and closes the
 * layer. Invalidation notifications reach the base handler first; only a visuals invalidation for
 * this element itself then goes on to OnInvalidateVisual.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Base of the elements that draw themselves: stroke, opacity, shadow and sketch look. Its
    /// visual is what <see cref="Draw"/> paints; shapes paint their figure in DrawContent.
    /// </summary>
    public abstract class VisualElement : Connectable, ISupportStroke, ISupportOpacity, ISupportShadow, ISupportSketch
    {
        #region Stroke
        /// <summary>
        /// Unlike StrokeWidth and StrokePattern, Stroke is declared without IsNotNull or a default;
        /// GetPen passes whatever it holds straight into the Pen.
        /// </summary>
        public static readonly AutomatedPropertyKey StrokePropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty]
        [UpdatesVisuals]
        [Styled(typeof(ISupportStroke))]
        public FillPattern Stroke
        {
            get { return (FillPattern)GetValue(StrokePropertyKey); }
            set { SetValue(StrokePropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey StrokeWidthPropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Defaults to 1.0, and IsNotNegative keeps it at zero or above. It is the only property in
        /// this class marked UpdatesVisuals(true), like Location and Size in RectangleBase.
        /// </summary>
        [AutomatedProperty(DefaultValue = 1.0, IsNotNull = true)]
        [IsNotNegative]
        [UpdatesVisuals(true)]
        [Styled(typeof(ISupportStroke))]
        public double StrokeWidth
        {
            get { return (double)GetValue(StrokeWidthPropertyKey); }
            set { SetValue(StrokeWidthPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey StrokePatternPropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty(IsNotNull = true)]
        [UpdatesVisuals]
        [Styled(typeof(ISupportStroke))]
        public LinePattern StrokePattern
        {
            get { return (LinePattern)GetValue(StrokePatternPropertyKey); }
            set { SetValue(StrokePatternPropertyKey, value); }
        }
        #endregion // Stroke

        #region Opacity
        public static readonly AutomatedPropertyKey OpacityPropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Defaults to 1.0 and is handed as is to StartOpacityLayer in Draw; no range attribute
        /// limits it here.
        /// </summary>
        [AutomatedProperty(DefaultValue = 1.0, IsNotNull = true)]
        [UpdatesVisuals]
        [Styled(typeof(ISupportOpacity))]
        public double Opacity
        {
            get { return (double)GetValue(OpacityPropertyKey); }
            set { SetValue(OpacityPropertyKey, value); }
        }
        #endregion // Opacity

        #region Shadow
        public static readonly AutomatedPropertyKey CastShadowPropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// The shadow values default to off, black, an offset of (3,3), a blur of 4 and an opacity
        /// of 0.5.
        /// </summary>
        [AutomatedProperty(DefaultValue = false, IsNotNull = true)]
        [UpdatesVisuals]
        [Styled(typeof(ISupportShadow))]
        public bool CastShadow
        {
            get { return (bool)GetValue(CastShadowPropertyKey); }
            set { SetValue(CastShadowPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey ShadowColorPropertyKey = new AutomatedPropertyKey(Colors.Black);

        [AutomatedProperty(IsNotNull = true)]
        [UpdatesVisuals]
        [Styled(typeof(ISupportShadow))]
        public Color ShadowColor
        {
            get { return (Color)GetValue(ShadowColorPropertyKey); }
            set { SetValue(ShadowColorPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey ShadowOffsetPropertyKey = new AutomatedPropertyKey(new Vector2D(3, 3));

        [AutomatedProperty(IsNotNull = true)]
        [UpdatesVisuals]
        [Styled(typeof(ISupportShadow))]
        public Vector2D ShadowOffset
        {
            get { return (Vector2D)GetValue(ShadowOffsetPropertyKey); }
            set { SetValue(ShadowOffsetPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey ShadowBlurPropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// IsNotNegative keeps the blur at zero or above.
        /// </summary>
        [AutomatedProperty(DefaultValue = 4.0, IsNotNull = true)]
        [IsNotNegative]
        [UpdatesVisuals]
        [Styled(typeof(ISupportShadow))]
        public double ShadowBlur
        {
            get { return (double)GetValue(ShadowBlurPropertyKey); }
            set { SetValue(ShadowBlurPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey ShadowOpacityPropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty(DefaultValue = 0.5, IsNotNull = true)]
        [UpdatesVisuals]
        [Styled(typeof(ISupportShadow))]
        public double ShadowOpacity
        {
            get { return (double)GetValue(ShadowOpacityPropertyKey); }
            set { SetValue(ShadowOpacityPropertyKey, value); }
        }
        #endregion // Shadow

        #region Sketch
        public static readonly AutomatedPropertyKey IsSketchPropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// When set, Draw hands DrawContent a SketchDrawingContext wrapped around the real context
        /// instead of the context itself.
        /// </summary>
        [AutomatedProperty(DefaultValue = false, IsNotNull = true)]
        [UpdatesVisuals]
        [Styled(typeof(ISupportSketch))]
        public bool IsSketch
        {
            get { return (bool)GetValue(IsSketchPropertyKey); }
            set { SetValue(IsSketchPropertyKey, value); }
        }
        #endregion // Sketch

        #region Drawing
        /// <summary>
        /// Called when this element's visuals became stale, so caches of its geometry can be
        /// dropped.
        /// </summary>
        protected virtual void OnInvalidateVisual()
        {
        }

        protected override void OnReceiveInvalidation(InvalidateNotification notification)
        {
            // The base handler runs before the visual hook, so the base sees the notification
            // before any subclass cache is dropped.
            base.OnReceiveInvalidation(notification);
            // A notification about a child, or one that does not invalidate visuals, leaves this
            // element's caches alone.
            if (notification.Element == this && notification.VisualsInvalidated)
                OnInvalidateVisual();
        }

        /// <summary>
        /// The pen of the outline: stroke, width and pattern, with round caps and joins.
        /// </summary>
        public Pen GetPen()
        {
            // A new Pen is built on each call, so it reflects the current stroke values; caps and
            // joins are always round, whatever the pattern.
            return new Pen(Stroke, StrokeWidth, StrokePattern, 0, StrokeCap.Round, StrokeJoin.Round);
        }

        /// <summary>
        /// Paints the figure in the element's own coordinates; elements that override
        /// <see cref="Draw"/> whole may leave it empty.
        /// </summary>
        protected virtual void DrawContent(IDrawingContext context)
        {
        }

        /// <summary>
        /// Paints the whole element: figure and overlays in one opacity layer that carries the
        /// shadow, with the sketch look when <see cref="IsSketch"/> is on.
        /// </summary>
        public virtual void Draw(IDrawingContext context)
        {
            // The layer is opened before any content, so opacity and shadow apply to the whole
            // figure as one. For example, with Opacity 0.5 overlapping parts of the figure are not
            // darkened twice. EndOpacityLayer below must close it.
            context.StartOpacityLayer(Opacity, this.GetShadow());
            // Subclasses paint through whichever context arrives here, so a sketch look needs no
            // code of its own in DrawContent.
            DrawContent(IsSketch ? new SketchDrawingContext(context) : context);
            context.EndOpacityLayer();
        }

        /// <summary>
        /// An invisible element gives an empty visual.
        /// </summary>
        public override Visual GetVisual(ITextMeasure measure)
        {
            // Checked before any context is made, so a hidden element records nothing.
            if (!IsVisible)
                return Visual.Empty;
            var context = new VisualDrawingContext(measure);
            // StartElement and EndElement bracket Draw, so an override such as RectangleBase's
            // transform-wrapped Draw runs inside this element's recording.
            context.StartElement(this);
            Draw(context);
            context.EndElement(this);
            return context.Result;
        }
        #endregion // Drawing
    }
}
