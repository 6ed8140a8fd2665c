/*
 * Blue-violet button placed by OutsideAdorner at relative position (0, −1) around the element, by
 * default not at its bounding box. Clicking it resolves the element's IDesignTimeBehaviour and
 * calls ShowEditor with null. The icon is a white T of height r/1.2.
 */
namespace Belrelio.Drawing
{
    public class EditTextAdorner : OutsideAdorner
    {
        public EditTextAdorner(IContainer container, IDrawingElement element, bool atBoundingBox = false, IMoveBehaviour moveBehaviour = null) : base(container, element, new Vector2D(0, -1), atBoundingBox, moveBehaviour)
        {
        }

        protected override OperationHandle CreateOperation()
        {
            return null;
        }

        protected override void OnClick(MouseData data)
        {
            Container.Resolve<IDesignTimeBehaviour>(Element).ShowEditor(null);
        }

        protected override Color GetColor()
        {
            return Color.BlueViolet;
        }

        protected override void DrawIcon(IDrawingContext context, Vector2D center, double r)
        {
            AdornerPainter.DrawTextIcon(context, center, r / 1.2, Pen.White);
        }
    }
}
