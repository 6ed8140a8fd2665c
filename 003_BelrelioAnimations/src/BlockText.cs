using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Belrelio.Animations
{
    using Drawing;
    using Serialization;

    /// <summary>
    /// Draws rectangular text field that can contain multiple lines of text.
    /// </summary>
    [StoredClass("Animations.BlockText")]
    public class BlockText : RectangleBase, 
        ISupportText, ISupportTextAlign, ISupportVerticalAlign, IEditableText, IEnsemble
    {
        #region Fields        

        private class TextParticle
        {

        }

        /// <summary>
        /// Defaults that carry no DefaultValue attribute here, such as the font family and size,
        /// are always stored.
        /// </summary>
        private string text = string.Empty;
        private TextBreakMode breakMode = TextBreakMode.Whole;
        private string fontFamily = "Arial";
        private double fontSize = 10;
        private bool isBold = false;
        private bool isItalic = false;
        private bool isUnderline = false;
        private bool isStrikeThrough = false;
        private TextAlign textAlignment = TextAlign.Left;
        private VAlign verticalAlignment = VAlign.Top;
        /// <summary>
        /// Cached font built from the four font properties; each of their setters clears it on a
        /// real change.
        /// </summary>
        private Font font;

        private DrawingGeometry textGeometry;

        /// <summary>
        /// Never assigned in the code shown, so ElementCount returns 0 and GetElement would fail on
        /// a null list.
        /// </summary>
        private List<TextParticle> particles;

        #endregion

        #region Text

        /// <summary>
        /// Gets/sets text that the block must contain.
        /// </summary>
        [StoredProperty]
        [DefaultValue("")]
        public string Text
        {
            get { return text; }
            set { SetProperty(ref text, value); }
        }

        /// <summary>
        /// Gets/sets mode to use for splitting the text to lines.
        /// </summary>
        [StoredProperty]
        [DefaultValue(TextBreakMode.Whole)]
        public TextBreakMode BreakMode
        {
            get
            {
                return breakMode;
            }
            set
            {
                SetProperty(ref breakMode, value);
            }
        }

        #endregion

        #region Font

        /// <summary>
        /// Gets/sets value that indicates font family of showed text.
        /// </summary>
        [StoredProperty]
        public string FontFamily
        {
            get { return fontFamily; }
            set 
            { 
                if (SetProperty(ref fontFamily, value))
                    font = null;
            }
        }

        /// <summary>
        /// Gets/sets showed text size.
        /// </summary>
        [StoredProperty]
        public double FontSize
        {
            get { return fontSize; }
            set 
            { 
                if (SetProperty(ref fontSize, value))
                    font = null;
            }
        }

        /// <summary>
        /// Gets/sets value that indicates whether showed text should be bold.
        /// </summary>
        [StoredProperty]
        [DefaultValue(false)]
        public bool IsBold
        {
            get { return isBold; }
            set 
            { 
                if (SetProperty(ref isBold, value))
                    font = null;
            }
        }

        /// <summary>
        /// Gets/sets value that indicates whether showed text should be in italic.
        /// </summary>
        [StoredProperty]
        [DefaultValue(false)]
        public bool IsItalic
        {
            get { return isItalic; }
            set 
            { 
                if (SetProperty(ref isItalic, value))
                    font = null;
            }
        }

        [StoredProperty]
        [DefaultValue(false)]
        public bool IsUnderline
        {
            get { return isUnderline; }
            set 
            { 
                if (SetProperty(ref isUnderline, value))
                    font = null;
            }
        }

        [StoredProperty]
        [DefaultValue(false)]
        public bool IsStrikeThrough
        {
            get { return isStrikeThrough; }
            set 
            { 
                if (SetProperty(ref isStrikeThrough, value))
                    font = null;
            }
        }

        #endregion

        #region Alignment

        /// <summary>
        /// Gets/sets value that indicates horizontal text alignment within the block.
        /// </summary>
        [StoredProperty]
        [DefaultValue(TextAlign.Left)]
        public TextAlign TextAlignment
        {
            get { return textAlignment; }
            set { SetProperty(ref textAlignment, value); }
        }

        /// <summary>
        /// Gets/sets value that indicates vertical text alignment within the block.
        /// </summary>
        [StoredProperty]
        [DefaultValue(VAlign.Top)]
        public VAlign VerticalAlignment
        {
            get { return verticalAlignment; }
            set { SetProperty(ref verticalAlignment, value); }
        }

        #endregion

        

        /// <summary>
        /// Getter that returns value of <see cref="Font"/> object for this instance of primitive.
        /// </summary>
        protected Font GetFont()
        {
            // The font is rebuilt lazily only after a font property changes.
            if (font == null)
                font = new Font(FontFamily, FontSize, IsBold, IsItalic, IsUnderline, IsStrikeThrough);

            return font;
        }
        
        #region IUpdatable

        public override void Update(ElementUpdateArgs args)
        {
            base.Update(args);

            // The text geometry is only refreshed here, so CreatePathGeometry and Draw see the
            // text as it was at the last Update.
            textGeometry = args.Processor.GetTextGeometry
                (
                    Text,
                    new Rectangle2D(Location, Size),
                    VerticalAlignment,
                    TextAlignment,
                    GetFont(),
                    null
                );
        }

        #endregion

        #region Draw

        /// <summary>
        /// Draws element using specified <see cref="IDrawingContext"/> object.
        /// </summary>
        /// <param name="context">
        /// Context to use for drawing.
        /// </param>
        protected override void Draw(IDrawingContext context)
        {
            // If there is no visible stroke, the text is drawn directly.

            if (FillPattern.IsFillTransparent(Stroke) || StrokeWidth == 0)
            {
                // Without a visible stroke, text is drawn directly and the cached geometry is not
                // used.
                context.DrawText(Text, new Rectangle2D(Location, Size), VerticalAlignment, TextAlignment, GetFont(), Fill, null);
                return;
            }
         
            // Otherwise the text geometry is drawn with the pen.
            if (textGeometry != null)
            {
                // With a stroke, a null geometry (no Update yet) means nothing is drawn at all.
                context.DrawGeometry(textGeometry, Fill, GetPen());
            }
        }

        #endregion

        #region Accept

        /// <summary>
        /// Uses <see cref="IElementVisitor{A, R}"/> object to visit the instance of element.
        /// </summary>
        /// <typeparam name="A">
        /// Type of argument to use.
        /// </typeparam>
        /// <typeparam name="R">
        /// Type of value returned by the method.
        /// </typeparam>
        /// <param name="visitor">
        /// Visitor to use.
        /// </param>
        /// <param name="arg">
        /// Additional information.
        /// </param>
        /// <returns>
        /// Context-dependent result of the method.
        /// </returns>
        public override R Accept<R, A>(IElementVisitor<R, A> visitor, A arg)
        {
            return visitor.Visit(this, arg);
        }
        #endregion        

        /// <summary>
        /// Overriden by derived classes for creating value of <see cref="DrawingGeometry"/> type.
        /// </summary>
        /// <returns>
        /// Created geometry.
        /// </returns>
        protected override DrawingGeometry CreatePathGeometry()
        {
            // May return null before the first Update, and RectangleBase then caches that null
            // until the next invalidation.
            return textGeometry;
        }

        /// <summary>
        /// Gets geometry of the text.
        /// </summary>
        /// <returns>
        /// Value of result.
        /// </returns>
        public DrawingGeometry GetTextGeometry()
        {
            return textGeometry;
        }

        #region IEnsemble

        object IEnsemble.GetElement(int index)
        {
            return particles[index];
        }

        int IEnsemble.ElementCount
        {
            get
            {
                if (particles != null)
                {
                    return particles.Count;
                }

                return 0;
            }
        }

        #endregion
    }
}
