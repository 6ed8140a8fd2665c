/*
 * Implements a tool that drags an element's shadow. It starts a MoveShadowOperation for the
 * element under the pointer, using the cast and offset selection properties given at construction.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Design;

namespace Belrelio.Diagrams
{
    public class ShadowTool : BasicTool
    {
        SelectionProperty<bool> castShadowProperty;
        SelectionProperty<Vector2D> offsetShadowProperty;

        public ShadowTool(IContainer container, SelectionProperty<bool> castShadowProperty, SelectionProperty<Vector2D> offsetShadowProperty)
            :base(container)
        {
            this.castShadowProperty = castShadowProperty;
            this.offsetShadowProperty = offsetShadowProperty;
        }

        protected override Handle GetOperationHandle(MouseData data)
        {
            // The screen position is converted to model coordinates before hit testing.
            var hitTest = ViewModel.HitTest(ViewModel.ToModel(data.Position));
            // The hit result goes through DrawingTreeUtilities.Outward before the operation
            // receives it.
            var drawingElement = DrawingTreeUtilities.Outward(hitTest);
            return new MoveShadowOperation(Container, castShadowProperty, offsetShadowProperty, drawingElement);
        }

        public override void DrawOverlay(IDrawingContext context)
        {
            // The selection frame is drawn before the base overlay.
            DrawSelectionFrame(context);
            base.DrawOverlay(context);
        }
    }
}
