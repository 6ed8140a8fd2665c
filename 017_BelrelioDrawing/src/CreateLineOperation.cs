/*
 * Creates a line by dragging. Once the pointer has moved, it shows the line's dimensions, and the
 * end point is also snapped in angle steps.
 */
using System;
using Belrelio;

namespace Belrelio.Drawing
{
    public class CreateLineOperation : CreateOperationBase
    {
        public CreateLineOperation(IContainer container, IDrawingElement newElement)
            : base(container, newElement, false, false)
        {
        }

        public override void DrawOverlay(IDrawingContext context)
        {
            if (this.IsMoved)
            {
                AdornerPainter.DrawLineObjectDims(context, this.ViewModel,
                    this.SnapService.DrawingMeasureUnit, this.SnapService.Scale, this.SnapStartPoint(), this.SnapEndPoint());
            }
        }

        /// <summary>
        /// Angle snapping runs on top of the base point snap. It uses Math.PI / 4 (45 degrees) as
        /// the step and ViewModel.SizeToModel(20) as the last argument.
        /// </summary>
        protected override Vector2D SnapEndPoint()
        {
            //taking snapping into account...
            return SnapUtilities.SnapEndPointToAngle(this.SnapStartPoint(), base.SnapEndPoint(), Math.PI / 4, this.ViewModel.SizeToModel(20));
        }
    }
}
