/*
 * Drag handle for one corner or edge of a CropImageTool's crop rectangle. The handle's position is
 * always read from the tool's CropRectangle, which is stored in normalized image coordinates where
 * (0,0)-(1,1) is the whole image. Dragging converts the pointer into that space and clamps it to
 * the image. It then rewrites CropRectangle relative to the rectangle captured when the drag
 * started, so repeated moves do not accumulate.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    public class CropImageAdorner : PointAdornerBase
    {
        private Vector2D startImagePoint;
        private Rectangle2D startCrop;

        public CropImageAdorner(IContainer container, CropImageTool tool, ResizePoint resizePoint, bool is2D) : base(container, null)
        {
            this.Tool = tool;
            this.ResizePoint = resizePoint;
            this.Is2D = is2D;
        }

        public ResizePoint ResizePoint { get; }
        public bool Is2D { get; }

        public CropImageTool Tool { get; }

        /// <summary>
        /// The setter ignores assignments; the position always follows the tool's current crop.
        /// </summary>
        public override Vector2D Point
        {
            get => Tool.GetCropPoint(ResizePoint.ControlPoint);
            set { }
        }

        public override void DrawOverlay(IDrawingContext context)
        {
        }

        protected override Color GetColor()
        {
            return Color.BlueViolet;
        }

        protected override double GetRadius()
        {
            // Corner handles (Is2D) are drawn larger than edge handles.
            return Is2D ? 15 : 10;
        }

        protected override void OnStartOperation(MouseData data)
        {
            // Start position in normalized image space: e.g. control point (1,1), crop location
            // (0.1,0.2) and size (0.5,0.5) give (0.6,0.7).
            this.startImagePoint = ResizePoint.ControlPoint.MultiplyComponents(Tool.CropRectangle.Size) + Tool.CropRectangle.Location;
            this.startCrop = Tool.CropRectangle;
        }

        protected override void OnProceedOperation(MouseData data)
        {
            // The unit rectangle is the whole image, so the clamp keeps the dragged point inside
            // the picture.
            var imageRectangle = new Rectangle2D(0, 0, 1, 1);
            var clampedPoint = imageRectangle.Clamp(Tool.ToImagePoint(this.ViewModel.ToModel(data.Position)));
            // Directions masks out the axes this handle may not move, so edge handles change only
            // one side.
            var delta = (clampedPoint - this.startImagePoint).MultiplyComponents(ResizePoint.Directions);

            // The location moves by the PivotPoint-weighted share of delta; the size changes by
            // the ControlPoint-weighted delta minus that share.
            var centerShift = delta.MultiplyComponents(ResizePoint.PivotPoint);
            var sizeShift = delta.MultiplyComponents(ResizePoint.ControlPoint) - centerShift;

            var newValue = this.startCrop;
            newValue.Location += centerShift;
            newValue.Size += sizeShift;

            // Dragging a handle past the opposite side can give a negative size, which
            // GetPositiveRectangle turns into an ordinary rectangle.
            Tool.CropRectangle = newValue.GetPositiveRectangle();
        }
    }
}
