namespace Belrelio.Drawing
{
    /// <summary>
    /// Base class for parameters of inline text editor.
    /// </summary>
    public abstract class RichTextEditorParameters
    {
        /// <summary>
        /// Gets or sets text.
        /// </summary>
        public string Text
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets text format.
        /// </summary>
        public TextFormat TextFormat
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets translate.
        /// </summary>
        public Vector2D Translate
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets angle.
        /// </summary>
        public double Angle
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets text align.
        /// </summary>
        public TextAlign TextAlign
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets default font.
        /// </summary>
        public Font Font
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether all text must by selected on open.
        /// </summary>
        public bool SelectAll
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Parameters for editing text without bounds.
    /// </summary>
    public class PositionedRichTextEditorParameters : RichTextEditorParameters
    {
        /// <summary>
        /// Gets or sets text position.
        /// </summary>
        public Vector2D TextPosition
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets pivot of text. Used to rendering.
        /// </summary>
        public Vector2D TextPivot
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Parameters for editing text with defined bounds.
    /// </summary>
    public class BoundedRichTextEditorParameters : RichTextEditorParameters
    {
        /// <summary>
        /// Gets or sets bounds of text.
        /// </summary>
        public Rectangle2D Bounds
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets vertical alignment of text.
        /// </summary>
        public VAlign VerticalAlignment
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Result of inline text editor.
    /// </summary>
    public class RichTextEditorResult
    {
        /// <summary>
        /// Gets or sets resulted text.
        /// </summary>
        public string Text
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets result text format.
        /// </summary>
        public TextFormat TextFormat
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether editor has been canceled.
        /// </summary>
        public bool Canceled
        {
            get;
            set;
        }
    }
}
