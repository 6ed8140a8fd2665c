using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Provides the button that applies the image crop
    /// </summary>
    public class CropImageApplyAdorner : OutsideAdorner
    {
        private readonly CropImageTool tool;

        public CropImageApplyAdorner(IContainer container, IDrawingElement element, CropImageTool tool)
            : base(container, element, new Vector2D(1, -1), true, null)
        {
            this.tool = tool;
        }

        /// <summary>
        /// Creates no operation
        /// </summary>
        protected override OperationHandle CreateOperation()
        {
            // Returning no operation means the button cannot be dragged; it only reacts to clicks.
            return null;
        }

        /// <summary>
        /// Applies the crop on a mouse click
        /// </summary>
        protected override void OnClick(MouseData data)
        {
            // Applying the crop is left entirely to the tool; this button holds no crop state.
            tool.ApplyCrop();
        }

        /// <summary>
        /// Returns the color
        /// </summary>
        protected override Color GetColor()
        {
            // A fixed green marks this button as accept, as opposed to the violet crop handles.
            return Color.FromArgb(255, 41, 129, 0);
        }

        /// <summary>
        /// Draws the accept icon
        /// </summary>
        protected override void DrawIcon(IDrawingContext context, Vector2D center, double r)
        {
            AdornerPainter.DrawAcceptIcon(context, center, r / 3, Pen.White);
        }
    }
}
