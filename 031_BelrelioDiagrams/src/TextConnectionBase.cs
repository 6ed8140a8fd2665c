using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Base of the connections that carry a text: the text sits at <see cref="TextPosition"/>,
    /// by default the connection's middle point moved by <see cref="TextDisplacement"/>, turned
    /// by <see cref="GetTextAngle"/>.
    /// </summary>
    public abstract class TextConnectionBase : ConnectionBase, IEditableTextWithFormat, ISupportText, ISupportTextFill, ISupportTextBackground, ISupportTextAlign
    {
        public override string OutlineName
        {
            get { return string.IsNullOrWhiteSpace(Name) ? TextBlockBase.GetTextOutlineName(this, Text) : Name; }
        }

        #region Text
        public static readonly AutomatedPropertyKey TextPropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty(DefaultValue = "", IsNotNull = true)]
        [UpdatesVisuals]
        [UpdatesProperty(nameof(OutlineName))]
        public string Text
        {
            get { return (string)GetValue(TextPropertyKey); }
            set { SetValue(TextPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey TextFormatPropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty]
        [UpdatesVisuals]
        public TextFormat TextFormat
        {
            get { return (TextFormat)GetValue(TextFormatPropertyKey); }
            set { SetValue(TextFormatPropertyKey, value); }
        }
        #endregion // Text

        #region Font
        public static readonly AutomatedPropertyKey FontFamilyPropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty(DefaultValue = "Arial", IsNotNull = true)]
        [UpdatesVisuals]
        [Styled(typeof(ISupportText))]
        public string FontFamily
        {
            get { return (string)GetValue(FontFamilyPropertyKey); }
            set { SetValue(FontFamilyPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey FontSizePropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty(DefaultValue = 14.0, IsNotNull = true)]
        [UpdatesVisuals]
        [Styled(typeof(ISupportText))]
        public double FontSize
        {
            get { return (double)GetValue(FontSizePropertyKey); }
            set { SetValue(FontSizePropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey IsBoldPropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty(DefaultValue = false, IsNotNull = true)]
        [UpdatesVisuals]
        [Styled(typeof(ISupportText))]
        public bool IsBold
        {
            get { return (bool)GetValue(IsBoldPropertyKey); }
            set { SetValue(IsBoldPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey IsItalicPropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty(DefaultValue = false, IsNotNull = true)]
        [UpdatesVisuals]
        [Styled(typeof(ISupportText))]
        public bool IsItalic
        {
            get { return (bool)GetValue(IsItalicPropertyKey); }
            set { SetValue(IsItalicPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey IsUnderlinePropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty(DefaultValue = false, IsNotNull = true)]
        [UpdatesVisuals]
        [Styled(typeof(ISupportText))]
        public bool IsUnderline
        {
            get { return (bool)GetValue(IsUnderlinePropertyKey); }
            set { SetValue(IsUnderlinePropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey IsStrikeThroughPropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty(DefaultValue = false, IsNotNull = true)]
        [UpdatesVisuals]
        [Styled(typeof(ISupportText))]
        public bool IsStrikeThrough
        {
            get { return (bool)GetValue(IsStrikeThroughPropertyKey); }
            set { SetValue(IsStrikeThroughPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey TextFillPropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty]
        [UpdatesVisuals]
        [Styled(typeof(ISupportTextFill))]
        public FillPattern TextFill
        {
            get { return (FillPattern)GetValue(TextFillPropertyKey); }
            set { SetValue(TextFillPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey TextBackgroundPropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty]
        [UpdatesVisuals]
        [Styled(typeof(ISupportTextBackground))]
        public FillPattern TextBackground
        {
            get { return (FillPattern)GetValue(TextBackgroundPropertyKey); }
            set { SetValue(TextBackgroundPropertyKey, value); }
        }
        #endregion // Font

        #region Position of the text
        public static readonly AutomatedPropertyKey TextAlignmentPropertyKey = new AutomatedPropertyKey(TextAlign.Center);

        [AutomatedProperty(IsNotNull = true)]
        [UpdatesVisuals]
        [Styled(typeof(ISupportTextAlign))]
        public TextAlign TextAlignment
        {
            get { return (TextAlign)GetValue(TextAlignmentPropertyKey); }
            set { SetValue(TextAlignmentPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey TextDisplacementPropertyKey = new AutomatedPropertyKey(new Vector2D());

        /// <summary>
        /// Offset of the text from the middle point.
        /// </summary>
        [AutomatedProperty(IsNotNull = true)]
        [UpdatesVisuals(true)]
        public Vector2D TextDisplacement
        {
            get { return (Vector2D)GetValue(TextDisplacementPropertyKey); }
            set { SetValue(TextDisplacementPropertyKey, value); }
        }

        private Vector2D? middlePoint;

        /// <summary>
        /// The point in the middle of the connection's path; until a connection computes it, the
        /// midpoint of its ends.
        /// </summary>
        public Vector2D MiddlePoint
        {
            get { return middlePoint ?? (StartPoint + EndPoint) / 2; }
            protected set
            {
                // Only a change invalidates: shapes that recompute it while measured (AdvancedArrow) would loop
                if (middlePoint != value)
                {
                    middlePoint = value;
                    Invalidate(InvalidateMode.All);
                }
            }
        }

        public virtual Vector2D TextPosition
        {
            get { return MiddlePoint + TextDisplacement; }
            set { TextDisplacement = value - MiddlePoint; }
        }

        /// <summary>
        /// Angle of the text in degrees; 0 keeps it horizontal.
        /// </summary>
        public virtual double GetTextAngle()
        {
            return 0;
        }
        #endregion // Position of the text

        /// <summary>
        /// Paints the text centred on <see cref="TextPosition"/>; an empty text paints nothing.
        /// </summary>
        public void DrawText(IDrawingContext context)
        {
            if (string.IsNullOrEmpty(Text))
                return;
            context.DrawCentralText(Text, GetTextAngle(), TextPosition, TextAlignment, this.GetFont(), TextFill, TextBackground, TextFormat);
        }

        /// <summary>
        /// Paints the text centred on a point of the figure, moved by <see cref="TextDisplacement"/>.
        /// </summary>
        protected void DrawText(IDrawingContext context, Vector2D position)
        {
            if (string.IsNullOrEmpty(Text))
                return;
            context.DrawCentralText(Text, GetTextAngle(), position + TextDisplacement, TextAlignment, this.GetFont(), TextFill, TextBackground, TextFormat);
        }
    }
}
