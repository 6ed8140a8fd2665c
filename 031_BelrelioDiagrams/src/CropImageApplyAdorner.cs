/*
 * Button adorner shown outside the selected picture that applies the pending crop when clicked.
 * CreateOperation returns null, so no drag operation starts and only OnClick acts. The green fill
 * and accept icon mark it as the confirm control.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    public class CropImageApplyAdorner : OutsideAdorner
    {
        private readonly CropImageTool tool;

        public CropImageApplyAdorner(IContainer container, IDrawingElement element, CropImageTool tool)
            : base(container, element, new Vector2D(1,-1), true)
        {
            this.tool = tool;
        }

        protected override OperationHandle CreateOperation()
        {
            return null;
        }

        protected override void OnClick(MouseData data)
        {
            this.tool.ApplyCrop();
        }

        protected override Color GetColor()
        {
            return Color.FromArgb(0xff, 0x29, 0x81, 0x00);
        }

        protected override void DrawIcon(IDrawingContext context, Vector2D center, double r)
        {
            // The icon radius is a third of the adorner radius, leaving a margin inside the
            // button.
            AdornerPainter.DrawAcceptIcon(context, center, r / 3, Pen.White);
        }
    }
}
