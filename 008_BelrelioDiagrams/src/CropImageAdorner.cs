using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Provides the handles for resizing the crop rectangle of an image
    /// </summary>
    public class CropImageAdorner : PointAdornerBase
    {
        /// <summary>
        /// The start point in image coordinates
        /// </summary>
        private Vector2D startImagePoint;

        /// <summary>
        /// The crop rectangle at the start of the operation
        /// </summary>
        private Rectangle2D startCrop;

        public CropImageAdorner(IContainer container, CropImageTool tool, ResizePoint resizePoint, bool is2D)
            : base(container, null)
        {
            Tool = tool;
            ResizePoint = resizePoint;
            Is2D = is2D;
        }

        /// <summary>
        /// Gets the resize point
        /// </summary>
        public ResizePoint ResizePoint { get; }

        /// <summary>
        /// Gets whether it is 2D one
        /// </summary>
        public bool Is2D { get; }

        /// <summary>
        /// Gets the crop tool
        /// </summary>
        public CropImageTool Tool { get; }

        public override Vector2D Point
        {
            get { return Tool.GetCropPoint(ResizePoint.ControlPoint); }
            set { }
        }

        /// <summary>
        /// Draws no overlay
        /// </summary>
        public override void DrawOverlay(IDrawingContext context)
        {
        }

        /// <summary>
        /// Returns the color
        /// </summary>
        protected override Color GetColor()
        {
            return Color.BlueViolet;
        }

        /// <summary>
        /// Returns the radius
        /// </summary>
        protected override double GetRadius()
        {
            return Is2D ? 15 : 10;
        }

        /// <summary>
        /// Called on start operation
        /// </summary>
        protected override void OnStartOperation(MouseData data)
        {
            var crop = Tool.CropRectangle;
            // The crop is in normalized image coordinates, so control point (1,1) on crop
            // (0.1,0.2) of size 0.5x0.5 gives (0.6,0.7).
            startImagePoint = ResizePoint.ControlPoint.MultiplyComponents(crop.Size) + crop.Location;
            startCrop = Tool.CropRectangle;
        }

        /// <summary>
        /// Called on process operation
        /// </summary>
        protected override void OnProceedOperation(MouseData data)
        {
            // The image always spans 0 to 1, so the crop can never leave the image.
            var imageBounds = new Rectangle2D(0, 0, 1, 1);
            var p = imageBounds.Clamp(Tool.ToImagePoint(ViewModel.ToModel(data.Position)));
            var currentVector = (p - startImagePoint).MultiplyComponents(ResizePoint.Directions);
            var deltaLocationVector = currentVector.MultiplyComponents(ResizePoint.PivotPoint);
            var deltaSizeVector = currentVector.MultiplyComponents(ResizePoint.ControlPoint) - deltaLocationVector;
            var rect = startCrop;
            rect.Location += deltaLocationVector;
            rect.Size += deltaSizeVector;
            // Dragging past the opposite edge gives a negative size. Normalizing it keeps the
            // stored crop valid.
            Tool.CropRectangle = rect.GetPositiveRectangle();
        }
    }
}
