/*
 * A single piece of text anchored at a point. Draw passes the anchor point and alignment to the
 * context, while bounds and hit tests use ActualTextBounds, which VisualDrawingContext builds from
 * the position and the measured text size.
 */
namespace Belrelio.Drawing
{
    using System;

    public sealed class TextVisual : Visual
    {
        public TextVisual(string text, Vector2D position, TextAlign textAlign,
            Font font, FillPattern textFill, Rectangle2D actualTextBounds, TextFormat textFormat)
        {
            this.Text = text;
            this.TextFormat= textFormat;
            this.Position = position;
            this.TextAlign = textAlign;
            this.Font = font;
            this.TextFill = textFill;
            this.ActualTextBounds = actualTextBounds;
        }

        public string Text
        {
            get;
        }

        public Vector2D Position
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

        public TextFormat TextFormat
        {
            get;
        }

        public FillPattern TextFill
        {
            get;
        }

        public FillPattern TextBackground
        {
            get;
        }

        public Rectangle2D ActualTextBounds
        {
            get;
        }

        public override void Draw(IDrawingContext context)
        {
            // Null, empty or whitespace-only text draws nothing; unlike TextBlockVisual there is
            // no size check, as there is no box.
            if (!string.IsNullOrWhiteSpace(this.Text))
            {
                context.DrawText(this.Text, this.Position, this.TextAlign, this.Font, this.TextFill, this.TextFormat);
            }
        }

        public override void Visit(IVisualVisitor visitor)
        {
            visitor.Visit(this);
        }

        protected override Rectangle2D GetBoundingBoxCore(IHitTestContext context)
        {
            // The box is whatever the caller measured; nothing here recomputes it from Position or
            // TextAlign.
            return this.ActualTextBounds;
        }

        public override bool HitTest(Vector2D point, double tolerance, IHitTestContext context)
        {
            var bounds = this.ActualTextBounds;
            // The tolerance widens the measured box so points just outside the text still hit.
            bounds = bounds.Inflate(tolerance);

            return bounds.Contains(point);
        }

        public override bool HitTestStroke(Vector2D point, double tolerance, IHitTestContext context)
        {
            // Text has no stroke to hit, so this always returns false.
            return false;
        }
    }
}
