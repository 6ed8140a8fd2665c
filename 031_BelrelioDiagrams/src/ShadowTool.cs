/*
 * Tool that drags a drawing element's shadow. Each gesture hit-tests the pointer, takes the
 * outward element and passes it to MoveShadowOperation with the cast-shadow and shadow-offset
 * selection properties. The element may be null when nothing is hit. The overlay draws the
 * selection frame before the base overlay, so the base overlay is painted on top.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    public class ShadowTool : BasicTool
    {
        private SelectionProperty<bool> castShadowProperty;
        private SelectionProperty<Vector2D> offsetShadowProperty;

        public ShadowTool(IContainer container, SelectionProperty<bool> castShadowProperty, SelectionProperty<Vector2D> offsetShadowProperty) : base(container)
        {
            this.castShadowProperty = castShadowProperty;
            this.offsetShadowProperty = offsetShadowProperty;
        }

        protected override Handle GetOperationHandle(MouseData data)
        {
            var root = ViewModel.HitTest(ViewModel.ToModel(data.Position));
            // Outward picks the enclosing element from the hit result, so the outer element's
            // shadow moves, not a nested part's.
            var newElement = DrawingTreeUtilities.Outward(root);
            return new MoveShadowOperation(Container, castShadowProperty, offsetShadowProperty, newElement);
        }

        public override void DrawOverlay(IDrawingContext context)
        {
            DrawSelectionFrame(context);
            base.DrawOverlay(context);
        }
    }
}
