/*
 * Holds a stored theme style: fill, stroke, font, text colours, end cap, sketch flag and a
 * connection flag. Each value is an automated property with its own static key. Each property
 * except IsConnectionStyle carries a Styled attribute naming the interface of the elements it
 * applies to. Defaults sit in the AutomatedProperty attributes, or on the key itself for
 * StrokePattern. Clone copies the name and each of these properties into a new style through their
 * setters.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// A named style of a document theme: the values that elements show for their styled
    /// properties (matched by interface and name) while they have no value of their own.
    /// </summary>
    [StoredClass("Diagrams.Style")]
    public class ElementStyle : AutomatedStyleBase
    {
        /// <summary>
        /// Each key is the identity that GetValue and SetValue use for one property, so every
        /// property needs its own key.
        /// </summary>
        public static readonly AutomatedPropertyKey FillPropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// No default value is declared for Fill, unlike StrokeWidth or the font values.
        /// </summary>
        [AutomatedProperty]
        [Styled(typeof(ISupportFill))]
        public FillPattern Fill
        {
            get { return (FillPattern)GetValue(FillPropertyKey); }
            set { SetValue(FillPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey StrokePropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Stroke is a FillPattern rather than a colour, so a stroke takes the same kind of pattern
        /// as a fill.
        /// </summary>
        [AutomatedProperty]
        [Styled(typeof(ISupportStroke))]
        public FillPattern Stroke
        {
            get { return (FillPattern)GetValue(StrokePropertyKey); }
            set { SetValue(StrokePropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey StrokeWidthPropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Defaults to 1.0 and is declared not null. It styles ISupportStroke elements together
        /// with Stroke and StrokePattern.
        /// </summary>
        [AutomatedProperty(DefaultValue = 1.0, IsNotNull = true)]
        [Styled(typeof(ISupportStroke))]
        public double StrokeWidth
        {
            get { return (double)GetValue(StrokeWidthPropertyKey); }
            set { SetValue(StrokeWidthPropertyKey, value); }
        }

        /// <summary>
        /// StrokePattern's default, LinePattern.Solid, is given to the key's constructor rather
        /// than through the attribute.
        /// </summary>
        public static readonly AutomatedPropertyKey StrokePatternPropertyKey = new AutomatedPropertyKey(LinePattern.Solid);

        [AutomatedProperty]
        [Styled(typeof(ISupportStroke))]
        public LinePattern StrokePattern
        {
            get { return (LinePattern)GetValue(StrokePatternPropertyKey); }
            set { SetValue(StrokePatternPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey FontFamilyPropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// The text defaults are "Arial" at 14.0, neither bold nor italic, and all go to
        /// ISupportText elements.
        /// </summary>
        [AutomatedProperty(DefaultValue = "Arial", IsNotNull = true)]
        [Styled(typeof(ISupportText))]
        public string FontFamily
        {
            get { return (string)GetValue(FontFamilyPropertyKey); }
            set { SetValue(FontFamilyPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey FontSizePropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty(DefaultValue = 14.0, IsNotNull = true)]
        [Styled(typeof(ISupportText))]
        public double FontSize
        {
            get { return (double)GetValue(FontSizePropertyKey); }
            set { SetValue(FontSizePropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey IsBoldPropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty(DefaultValue = false, IsNotNull = true)]
        [Styled(typeof(ISupportText))]
        public bool IsBold
        {
            get { return (bool)GetValue(IsBoldPropertyKey); }
            set { SetValue(IsBoldPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey IsItalicPropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty(DefaultValue = false, IsNotNull = true)]
        [Styled(typeof(ISupportText))]
        public bool IsItalic
        {
            get { return (bool)GetValue(IsItalicPropertyKey); }
            set { SetValue(IsItalicPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey TextFillPropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// TextFill targets ISupportTextFill, not ISupportText, so an element with only
        /// ISupportText takes the font values but not this fill.
        /// </summary>
        [AutomatedProperty]
        [Styled(typeof(ISupportTextFill))]
        public FillPattern TextFill
        {
            get { return (FillPattern)GetValue(TextFillPropertyKey); }
            set { SetValue(TextFillPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey TextBackgroundPropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// TextBackground likewise has its own interface, ISupportTextBackground.
        /// </summary>
        [AutomatedProperty]
        [Styled(typeof(ISupportTextBackground))]
        public FillPattern TextBackground
        {
            get { return (FillPattern)GetValue(TextBackgroundPropertyKey); }
            set { SetValue(TextBackgroundPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey EndCapPropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Only an end cap is styled here, matched to ISupportCaps elements.
        /// </summary>
        [AutomatedProperty]
        [Styled(typeof(ISupportCaps))]
        public LineCap EndCap
        {
            get { return (LineCap)GetValue(EndCapPropertyKey); }
            set { SetValue(EndCapPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey IsSketchPropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty(DefaultValue = false, IsNotNull = true)]
        [Styled(typeof(ISupportSketch))]
        public bool IsSketch
        {
            get { return (bool)GetValue(IsSketchPropertyKey); }
            set { SetValue(IsSketchPropertyKey, value); }
        }

        /// <summary>
        /// IsConnectionStyle has no Styled attribute, so it describes the style itself rather than
        /// a value passed to elements.
        /// </summary>
        public static readonly AutomatedPropertyKey IsConnectionStylePropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// The style is meant for connections (galleries show it for them).
        /// </summary>
        [AutomatedProperty(DefaultValue = false, IsNotNull = true)]
        public bool IsConnectionStyle
        {
            get { return (bool)GetValue(IsConnectionStylePropertyKey); }
            set { SetValue(IsConnectionStylePropertyKey, value); }
        }

        /// <summary>
        /// A new style with the same name and values.
        /// </summary>
        public ElementStyle Clone()
        {
            // Each property is listed by hand, so a property added to the class must also be added
            // here, or clones will lose it.
            return new ElementStyle
            {
                Name = Name,
                Fill = Fill,
                Stroke = Stroke,
                StrokeWidth = StrokeWidth,
                StrokePattern = StrokePattern,
                FontFamily = FontFamily,
                FontSize = FontSize,
                IsBold = IsBold,
                IsItalic = IsItalic,
                TextFill = TextFill,
                TextBackground = TextBackground,
                EndCap = EndCap,
                IsSketch = IsSketch,
                IsConnectionStyle = IsConnectionStyle
            };
        }
    }
}
