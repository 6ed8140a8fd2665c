/*
 * Abstract base for every recorded visual: drawing, visiting, bounds and two hit tests, with the
 * bounds of each instance computed once and cached.
 */
namespace Belrelio.Drawing
{
    public abstract class Visual
    {
        private Rectangle2D? boundingBox;

        public static readonly Visual Empty = new EmptyVisual();

        public abstract void Draw(IDrawingContext context);

        public abstract void Visit(IVisualVisitor visitor);

        protected abstract Rectangle2D GetBoundingBoxCore(IHitTestContext context);

        public abstract bool HitTest(Vector2D point, double tolerance, IHitTestContext context);

        public abstract bool HitTestStroke(Vector2D point, double tolerance, IHitTestContext context);

        /// <summary>
        /// Internal, so only this assembly can add kinds of visual.
        /// </summary>
        internal Visual()
        {
        }

        public Rectangle2D GetBoundingBox(IHitTestContext context)
        {
            if (this.boundingBox == null)
            {
                // Cached after the first call; later calls return it even when given a different
                // context.
                this.boundingBox = this.GetBoundingBoxCore(context);
            }

            return this.boundingBox.Value;
        }
    }
}
