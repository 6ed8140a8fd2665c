/*
 * Text laid out inside a box with vertical and horizontal alignment. It keeps both the layout box
 * (Bounds), which Draw passes on, and the measured, aligned area (ActualTextBounds), which bounds
 * and hit tests use; VisualDrawingContext computes the latter when it records a text block.
 */
namespace Belrelio.Drawing
{
    using System;

    public sealed class TextBlockVisual : Visual
    {
        public TextBlockVisual(string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign,
            Font font, FillPattern textFill, Rectangle2D actualTextBounds, TextFormat textFormat)
        {
            this.Text = text;
            this.TextFormat = textFormat;
            this.Bounds = bounds;
            this.VAlign = vAlign;
            this.TextAlign = textAlign;
            this.Font = font;
            this.TextFill = textFill;
            this.ActualTextBounds = actualTextBounds;
        }

        public string Text
        {
            get;
        }

        public TextFormat TextFormat
        {
            get;
        }

        public Rectangle2D Bounds
        {
            get;
        }

        public VAlign VAlign
        {
            get;
        }

        public TextAlign TextAlign
        {
            get;
        }

        public Font Font
        {
            get;
        }

        public FillPattern TextFill
        {
            get;
        }

        public Rectangle2D ActualTextBounds
        {
            get;
        }

        public override void Draw(IDrawingContext context)
        {
            // Nothing is drawn for null or blank text, or for a box with zero or negative width or
            // height; bounds and hit tests still use ActualTextBounds in those cases.
            if (!string.IsNullOrWhiteSpace(this.Text) && this.Bounds.Height > 0.0 && this.Bounds.Width > 0.0)
            {
                context.DrawText(this.Text, this.Bounds, this.VAlign, this.TextAlign, this.Font, this.TextFill, this.TextFormat);
            }
        }

        public override void Visit(IVisualVisitor visitor)
        {
            visitor.Visit(this);
        }

        protected override Rectangle2D GetBoundingBoxCore(IHitTestContext context)
        {
            return this.ActualTextBounds;
        }

        public override bool HitTest(Vector2D point, double tolerance, IHitTestContext context)
        {
            var bounds = this.ActualTextBounds;
            // The tolerance widens the measured text area on every side, so a point just beside
            // the text still hits.
            bounds = bounds.Inflate(tolerance);

            return bounds.Contains(point);
        }

        public override bool HitTestStroke(Vector2D point, double tolerance, IHitTestContext context)
        {
            // Text has no outline, so the stroke test never hits.
            return false;
        }
    }
}
