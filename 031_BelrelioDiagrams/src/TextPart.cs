/*
 * Gives a part of a composite element a fill, a text, a font, text colours and both horizontal and
 * vertical alignment. Each value sits behind a static AutomatedPropertyKey and is accessed through
 * GetValue and SetValue, with a cast to the property's type. The class only holds these values: it
 * has no drawing or placement code, so derived parts decide where the text goes. TParent must be a
 * reference type that implements ICompositeDrawingElement. When Name is blank, the outline shows a
 * name built from the text.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// A part of a composite shape that carries a fill and a text of its own; the part paints its
    /// text itself, where its figure needs it.
    /// </summary>
    public abstract class TextPart<TParent> : Part<TParent>, ISupportFill, IEditableTextWithFormat, ISupportText, ISupportTextFill, ISupportTextBackground,
        ISupportTextAlign, ISupportVerticalAlign
        where TParent : class, ICompositeDrawingElement
    {
        public override string OutlineName
        {
            // Same fallback as the connections use: if Name is empty or whitespace, TextBlockBase
            // derives a name from this part and its text.
            get { return string.IsNullOrWhiteSpace(Name) ? TextBlockBase.GetTextOutlineName(this, Text) : Name; }
        }

        /// <summary>
        /// The part's own fill. It declares no default and is styled as part of the ISupportFill
        /// group.
        /// </summary>
        public static readonly AutomatedPropertyKey FillPropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty]
        [UpdatesVisuals]
        [Styled(typeof(ISupportFill))]
        public FillPattern Fill
        {
            // The cast must match what is stored under the key; a value of another type would make
            // the cast throw.
            get { return (FillPattern)GetValue(FillPropertyKey); }
            set { SetValue(FillPropertyKey, value); }
        }

        #region Text
        public static readonly AutomatedPropertyKey TextPropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// The empty-string default means the text is never null before its first edit. Text also
        /// drives OutlineName, as the UpdatesProperty marking records.
        /// </summary>
        [AutomatedProperty(DefaultValue = "", IsNotNull = true)]
        [UpdatesVisuals]
        [UpdatesProperty(nameof(OutlineName))]
        public string Text
        {
            get { return (string)GetValue(TextPropertyKey); }
            set { SetValue(TextPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey TextFormatPropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// The format declares no default and no Styled group, so it is set per part and not
        /// through a style.
        /// </summary>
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

        /// <summary>
        /// The font settings that follow carry Styled(typeof(ISupportText)), so they are grouped
        /// together under that interface.
        /// </summary>
        [AutomatedProperty(DefaultValue = "Arial", IsNotNull = true)]
        [UpdatesVisuals]
        [Styled(typeof(ISupportText))]
        public string FontFamily
        {
            get { return (string)GetValue(FontFamilyPropertyKey); }
            set { SetValue(FontFamilyPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey FontSizePropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// 14.0 keeps the default a double, which matches the unboxing cast in the getter.
        /// </summary>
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

        /// <summary>
        /// The text's fill and background are separate from the part's Fill above, and each has its
        /// own Styled group.
        /// </summary>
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

        #region Alignment
        /// <summary>
        /// Alignment defaults are passed to the key constructors: Center horizontally and, below,
        /// Middle vertically.
        /// </summary>
        public static readonly AutomatedPropertyKey TextAlignmentPropertyKey = new AutomatedPropertyKey(TextAlign.Center);

        [AutomatedProperty(IsNotNull = true)]
        [UpdatesVisuals]
        [Styled(typeof(ISupportTextAlign))]
        public TextAlign TextAlignment
        {
            get { return (TextAlign)GetValue(TextAlignmentPropertyKey); }
            set { SetValue(TextAlignmentPropertyKey, value); }
        }

        /// <summary>
        /// Vertical alignment is the one value that TextConnectionBase does not have.
        /// </summary>
        public static readonly AutomatedPropertyKey VerticalAlignmentPropertyKey = new AutomatedPropertyKey(VAlign.Middle);

        [AutomatedProperty(IsNotNull = true)]
        [UpdatesVisuals]
        [Styled(typeof(ISupportVerticalAlign))]
        public VAlign VerticalAlignment
        {
            // Cast to VAlign, the type of the default stored with the key.
            get { return (VAlign)GetValue(VerticalAlignmentPropertyKey); }
            set { SetValue(VerticalAlignmentPropertyKey, value); }
        }

        #endregion // Alignment
    }
}
