/*
 * Base for rectangle shapes that carry a text: it keeps the text, font and text-layout settings in
 * automated properties, and the user-placed connection points in a collection. Draw opens a
 * transform group at Location and Rotation and an opacity layer, paints the figure through
 * DrawContent (wrapped in a sketch context when IsSketch is set), then calls DrawText. DrawText
 * either fits inside text into TextBounds shrunk by ActualTextMargins, or pins outside text to an
 * anchor from TextRelativePosition, TextDisplacement and TextPivotPosition. Custom points come
 * after the registered ports in GetKnownPorts but are matched first in GetPort. OutlineName falls
 * back from Name to the trimmed text, then to the type name.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Base of the shapes that carry a text: the figure is painted by DrawContent and the text on
    /// top of it, inside the shape's bounds shrunk by the margins, or outside next to it, by
    /// <see cref="TextPlacement"/>.
    /// </summary>
    public abstract class TextBlockBase : RectangleBase, IEditableTextWithFormat, ISupportText, ISupportTextFill, ISupportTextBackground,
        ISupportTextAlign, ISupportVerticalAlign, ISupportTextMargins, ISupportTextPlacement, ISupportCustomConnectionPoints
    {
        /// <summary>
        /// Created once per instance and never replaced, so the CollectionChanged handler attached
        /// in the constructor stays on the same collection for the element's whole life.
        /// </summary>
        private readonly CustomConnectionPointCollection customConnectionPoints;

        protected TextBlockBase()
        {
            customConnectionPoints = new CustomConnectionPointCollection(this);
            // Adding, removing or moving a custom point changes the ports.
            customConnectionPoints.CollectionChanged += customConnectionPoints_CollectionChanged;
        }

        /// <summary>
        /// Every kind of change (add, remove, replace, reset) takes the same path; the event
        /// arguments are not read.
        /// </summary>
        private void customConnectionPoints_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            InvalidateLayout();
        }

        /// <summary>
        /// The outline name of a text element: its text when it has one, else its type name.
        /// </summary>
        public static string GetTextOutlineName(object element, string text)
        {
            // Examples: text "  Start " gives "Start"; null, "" or "   " gives the runtime type
            // name of element, so a subclass reports its own name. When the text is blank, element
            // must not be null, because GetType is called on it.
            return string.IsNullOrWhiteSpace(text) ? element.GetType().Name : text.Trim();
        }

        public override string OutlineName
        {
            // A Name with any non-whitespace character wins as it stands; for example, Name "" and
            // Text "Hello " give "Hello".
            get { return string.IsNullOrWhiteSpace(Name) ? GetTextOutlineName(this, Text) : Name; }
        }

        #region Text
        public static readonly AutomatedPropertyKey TextPropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// OutlineName is derived from Text, so it is listed as updated too. The empty default
        /// makes OutlineName fall back to the type name and makes DrawText paint nothing.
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
        /// The five font properties carry the same Styled marker tied to ISupportText, while
        /// TextFill and TextBackground each use their own interface.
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

        #region Layout of the text
        public static readonly AutomatedPropertyKey TextAlignmentPropertyKey = new AutomatedPropertyKey(TextAlign.Center);

        [AutomatedProperty(IsNotNull = true)]
        [UpdatesVisuals]
        [Styled(typeof(ISupportTextAlign))]
        public TextAlign TextAlignment
        {
            get { return (TextAlign)GetValue(TextAlignmentPropertyKey); }
            set { SetValue(TextAlignmentPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey VerticalAlignmentPropertyKey = new AutomatedPropertyKey(VAlign.Middle);

        [AutomatedProperty(IsNotNull = true)]
        [UpdatesVisuals]
        [Styled(typeof(ISupportVerticalAlign))]
        public VAlign VerticalAlignment
        {
            get { return (VAlign)GetValue(VerticalAlignmentPropertyKey); }
            set { SetValue(VerticalAlignmentPropertyKey, value); }
        }

        /// <summary>
        /// DrawText treats only Inside as inside text; every other value takes the anchored path,
        /// which uses TextRelativePosition, TextPivotPosition and TextDisplacement.
        /// </summary>
        public static readonly AutomatedPropertyKey TextPlacementPropertyKey = new AutomatedPropertyKey(TextPlacement.Inside);

        [AutomatedProperty(IsNotNull = true)]
        [UpdatesVisuals(true)]
        public TextPlacement TextPlacement
        {
            get { return (TextPlacement)GetValue(TextPlacementPropertyKey); }
            set { SetValue(TextPlacementPropertyKey, value); }
        }

        /// <summary>
        /// The value is added to the anchor while the shape's transform group is still open, so it
        /// rotates with the shape.
        /// </summary>
        public static readonly AutomatedPropertyKey TextDisplacementPropertyKey = new AutomatedPropertyKey(new Vector2D());

        /// <summary>
        /// Offset of outside text from its anchor, in the shape's unrotated frame.
        /// </summary>
        [AutomatedProperty(IsNotNull = true)]
        [UpdatesVisuals(true)]
        public Vector2D TextDisplacement
        {
            get { return (Vector2D)GetValue(TextDisplacementPropertyKey); }
            set { SetValue(TextDisplacementPropertyKey, value); }
        }

        /// <summary>
        /// With no default value set, the key leaves this null, so ActualTextMargins uses
        /// TextMargins until the user sets margins.
        /// </summary>
        public static readonly AutomatedPropertyKey CustomTextMarginsPropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Margins set by the user; null uses <see cref="TextMargins"/>.
        /// </summary>
        [AutomatedProperty]
        [UpdatesVisuals]
        public Margins CustomTextMargins
        {
            get { return (Margins)GetValue(CustomTextMarginsPropertyKey); }
            set { SetValue(CustomTextMarginsPropertyKey, value); }
        }

        /// <summary>
        /// The margins the shape's figure asks for.
        /// </summary>
        public virtual Margins DefaultTextMargins
        {
            // A new Margins object is built on every read, so changing the returned value does not
            // change the shape.
            get { return new Margins(4); }
        }

        /// <summary>
        /// Subclasses can override either this or DefaultTextMargins; this one is what
        /// ActualTextMargins reads.
        /// </summary>
        public virtual Margins TextMargins
        {
            get { return DefaultTextMargins; }
        }

        public Margins ActualTextMargins
        {
            // The chain by default: CustomTextMargins when set, else TextMargins, which gives
            // DefaultTextMargins, which gives Margins(4).
            get { return CustomTextMargins ?? TextMargins; }
        }

        /// <summary>
        /// The box that inside text is laid out in, before the margins, in local coordinates.
        /// </summary>
        public virtual Rectangle2D TextBounds
        {
            // By default the whole local rectangle, from (0,0) to Size; subclasses can narrow it
            // to the part of the figure that fits text.
            get { return new Rectangle2D(Vector2D.Empty, Size); }
        }

        /// <summary>
        /// Anchor of outside text relative to Size: bottom centre below the shape, right top beside
        /// it, else the centre.
        /// </summary>
        public Vector2D TextRelativePosition
        {
            get
            {
                // Worked for Size (100,40): Middle, Bottom, Below and BelowCenter give an anchor
                // of (50,40); RightTop gives (100,0); any other value gives (50,20).
                switch (TextPlacement)
                {
                    case TextPlacement.Middle:
                    case TextPlacement.Bottom:
                    case TextPlacement.Below:
                    case TextPlacement.BelowCenter:
                        return new Vector2D(0.5, 1);
                    case TextPlacement.RightTop:
                        return new Vector2D(1, 0);
                    default:
                        return new Vector2D(0.5, 0.5);
                }
            }
        }

        /// <summary>
        /// The point of the text box that sits on the anchor, relative to the text's size.
        /// </summary>
        public Vector2D TextPivotPosition
        {
            get
            {
                // Paired with the anchor: (0.5,0) puts the text's top centre on the shape's bottom
                // centre; (0,1) puts the text's bottom-left on the shape's top-right corner;
                // (0.5,0.5) centres the text on the centre.
                switch (TextPlacement)
                {
                    case TextPlacement.Middle:
                    case TextPlacement.Bottom:
                    case TextPlacement.Below:
                    case TextPlacement.BelowCenter:
                        return new Vector2D(0.5, 0);
                    case TextPlacement.RightTop:
                        return new Vector2D(0, 1);
                    default:
                        return new Vector2D(0.5, 0.5);
                }
            }
        }
        #endregion // Layout of the text

        #region Custom connection points
        /// <summary>
        /// Ports that the user placed on the shape, besides the registered ones.
        /// </summary>
        [StoredProperty]
        public CustomConnectionPointCollection CustomConnectionPoints
        {
            get { return customConnectionPoints; }
        }

        /// <summary>
        /// A deferred iterator: the points are read when the caller enumerates, not when this is
        /// called, and a port is asked for each point on every pass.
        /// </summary>
        protected virtual IEnumerable<ConnectionPort> GetKnownCustomPorts()
        {
            foreach (var p in CustomConnectionPoints)
            {
                yield return p.GetPort(this);
            }
        }

        /// <summary>
        /// Registered ports come first, then custom ones. A custom point whose id matches a
        /// registered port shows up twice here, though GetPort returns only the custom one.
        /// </summary>
        public override IEnumerable<ConnectionPort> GetKnownPorts()
        {
            foreach (var p in base.GetKnownPorts())
            {
                yield return p;
            }
            foreach (var p in GetKnownCustomPorts())
            {
                yield return p;
            }
        }

        /// <summary>
        /// Custom points are looked up first, so they win over registered ports of the same id.
        /// </summary>
        public override ConnectionPort GetPort(string portId)
        {
            // A linear scan in which the first match wins, so of two custom points with the same
            // id only the earlier one is found.
            foreach (var pt in CustomConnectionPoints)
            {
                if (pt.Id == portId)
                {
                    return pt.GetPort(this);
                }
            }
            // Reached only when no custom point has this id.
            return base.GetPort(portId);
        }
        #endregion // Custom connection points

        #region Drawing
        /// <summary>
        /// Figure then text, both in local coordinates, in one opacity layer; the text is never
        /// sketched.
        /// </summary>
        public override void Draw(IDrawingContext context)
        {
            // The figure and the text are drawn in local coordinates. The group is opened before
            // the opacity layer and closed after it, so both must stay nested in that reverse
            // order.
            context.BeginTransformGroup(Location, Rotation);
            context.StartOpacityLayer(Opacity, this.GetShadow());
            // Only the figure is wrapped for sketching; DrawText below gets the plain context.
            if (IsSketch)
                DrawContent(new SketchDrawingContext(context));
            else
                DrawContent(context);
            DrawText(context);
            context.EndOpacityLayer();
            context.EndTransform();
        }

        /// <summary>
        /// Paints the text in local coordinates; an empty text paints nothing.
        /// </summary>
        public void DrawText(IDrawingContext context)
        {
            // Null or empty text paints nothing, while whitespace-only text still goes on to be
            // laid out.
            if (string.IsNullOrEmpty(Text))
                return;
            if (TextPlacement == TextPlacement.Inside)
            {
                // With the default Margins(4), a 100x40 shape lays its text out in the box from
                // (4,4) to (96,36).
                context.DrawText(Text, ActualTextMargins.ApplyMargins(TextBounds), VerticalAlignment, TextAlignment, this.GetFont(), TextFill, TextBackground, TextFormat);
            }
            else
            {
                // Worked: Size (100,40), BelowCenter and TextDisplacement (0,5) give (50,40)+(0,5)
                // = (50,45). No margins are applied on this path.
                Vector2D position = Size.MultiplyComponents(TextRelativePosition) + TextDisplacement;
                // The pivot tells the context which point of the measured text box goes on the
                // position, so the text grows away from the shape.
                context.DrawText(Text, position, TextAlignment, TextPivotPosition, this.GetFont(), TextFill, TextBackground, TextFormat);
            }
        }
        #endregion // Drawing
    }
}
