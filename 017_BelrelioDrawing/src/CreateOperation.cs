/*
 * Creates a shape by dragging, optionally from its centre or with width and height kept equal.
 * Once the pointer has moved, it overlays the size of the new element's bounding box.
 */
using Belrelio;

namespace Belrelio.Drawing
{
    public class CreateOperation : CreateOperationBase
    {
        public CreateOperation(IContainer container, IDrawingElement newElement, bool fromCenter, bool keepAspect)
            : base(container, newElement, fromCenter, keepAspect)
        {
        }

        public override void DrawOverlay(IDrawingContext context)
        {
            if (this.IsMoved)
            {
                AdornerPainter.DrawSize(context, this.ViewModel, this.SnapService.DrawingMeasureUnit,
                                        this.SnapService.Scale, NewElement.GetBoundingBox());
            }
        }
    }
}
