/*
 * A visual with no content, shared through Visual.Empty: it draws nothing, reports
 * Rectangle2D.Empty as its bounds and never hits.
 */
namespace Belrelio.Drawing
{
    public sealed class EmptyVisual : Visual
    {
        /// <summary>
        /// The internal constructor keeps other assemblies from creating further instances.
        /// </summary>
        internal EmptyVisual()
        {
        }

        public override void Draw(IDrawingContext context)
        {
        }

        /// <summary>
        /// The visitor is not called, so visitors never see this visual.
        /// </summary>
        public override void Visit(IVisualVisitor visitor)
        {
        }

        protected override Rectangle2D GetBoundingBoxCore(IHitTestContext context)
        {
            return Rectangle2D.Empty;
        }

        public override bool HitTest(Vector2D point, double tolerance, IHitTestContext context)
        {
            return false;
        }

        public override bool HitTestStroke(Vector2D point, double tolerance, IHitTestContext context)
        {
            return false;
        }
    }
}
