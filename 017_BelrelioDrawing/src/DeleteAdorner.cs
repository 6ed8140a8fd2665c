/*
 * Red button placed by OutsideAdorner at relative position (−1, −1) around the element. Clicking
 * it deletes through ClipboardService when deletion is allowed. Its icon is a white cross one
 * third of the button radius.
 */
namespace Belrelio.Drawing
{
    public class DeleteAdorner : OutsideAdorner
    {
        public DeleteAdorner(IContainer container, IDrawingElement element, bool atBoundingBox = true, IMoveBehaviour moveBehaviour = null) : base(container, element, new Vector2D(-1, -1), atBoundingBox, moveBehaviour)
        {
        }

        protected override OperationHandle CreateOperation()
        {
            // No operation handle is returned; the action happens in OnClick.
            return null;
        }

        protected override void OnClick(MouseData data)
        {
            if (ClipboardService.CanDelete())
            {
                ClipboardService.Delete();
            }
        }

        protected override Color GetColor()
        {
            return Color.FromArgb(255, 204, 0, 0);
        }

        protected override void DrawIcon(IDrawingContext context, Vector2D center, double r)
        {
            AdornerPainter.DrawCrossIcon(context, center, r / 3, Pen.White);
        }
    }
}
