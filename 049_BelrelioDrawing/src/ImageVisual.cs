/*
 * A bitmap placed in the rectangle given by Location and Size. Its bounds are that rectangle; a
 * plain hit anywhere inside counts, while the stroke test checks only the border.
 */
namespace Belrelio.Drawing
{
    using System;

    public sealed class ImageVisual : Visual
    {
        public ImageVisual(ImageData image, Vector2D location, Vector2D size)
        {
            this.Image = image;
            this.Location = location;
            this.Size = size;
        }

        public ImageData Image
        {
            get;
        }

        public Vector2D Location
        {
            get;
        }

        public Vector2D Size
        {
            get;
        }

        public override void Draw(IDrawingContext context)
        {
            context.DrawImage(this.Image, this.Location, this.Size);
        }

        public override void Visit(IVisualVisitor visitor)
        {
            visitor.Visit(this);
        }

        protected override Rectangle2D GetBoundingBoxCore(IHitTestContext context)
        {
            return new Rectangle2D(this.Location, this.Size);
        }

        public override bool HitTest(Vector2D point, double tolerance, IHitTestContext context)
        {
            // Grows the rectangle by the tolerance on every side: the location moves back by t and
            // the size grows by 2t, e.g. location (10,20), size (30,40) and t 2 give location
            // (8,18), size (34,44), covering x from 8 to 42.
            var bounds = new Rectangle2D(this.Location - new Vector2D(tolerance, tolerance), this.Size + new Vector2D(tolerance * 2.0, tolerance * 2.0));

            return bounds.Contains(point);
        }

        public override bool HitTestStroke(Vector2D point, double tolerance, IHitTestContext context)
        {
            var bounds = new Rectangle2D(this.Location, this.Size);

            return bounds.IsPointOnBorder(point, tolerance);
        }
    }
}
