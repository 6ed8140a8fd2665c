/*
 * Drag operation that slides the crop rectangle around inside the image without changing its size,
 * while a plain click applies the crop. The rectangle is captured when the drag starts. Each move
 * offsets that captured rectangle by the total pointer displacement in normalized image
 * coordinates.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    public class CropImageOperation : OperationHandle
    {
        private CropImageTool tool;
        private Rectangle2D startCrop;

        public CropImageOperation(IContainer container, CropImageTool tool) : base(container)
        {
            this.tool = tool;
        }

        protected override void OnStartOperation(MouseData data)
        {
            this.startCrop = this.tool.CropRectangle;
        }

        protected override void OnProceedOperation(MouseData data)
        {
            // Without a selected picture there is no image space; ToImagePoint reads the block's
            // location.
            if (this.tool.PictureBlock == null)
                return;
            // Displacement is measured from the gesture's StartPoint each time rather than step by
            // step, so the offset is exact for any pointer path.
            var imageMousePoint = tool.ToImagePoint(this.ViewModel.ToModel(this.StartPoint));
            var imageMousePoint2 = tool.ToImagePoint(this.ViewModel.ToModel(data.Position));
            var imageDelta = imageMousePoint2 - imageMousePoint;

            var newValue = this.startCrop;
            // Valid locations run from the origin to (1,1) minus the size, keeping the whole
            // rectangle inside the image; e.g. size (0.4,0.5) allows x in 0..0.6 and y in 0..0.5.
            var possibleMoveRectangle = new Rectangle2D(new Vector2D(0,0), new Vector2D(1,1) - newValue.Size);
            newValue.Location = possibleMoveRectangle.Clamp(newValue.Location + imageDelta);

            this.tool.CropRectangle = newValue;
        }

        protected override void OnClick(MouseData data)
        {
            this.tool.ApplyCrop();
        }

        public override void DrawOverlay(IDrawingContext context)
        {
        }
    }
}
