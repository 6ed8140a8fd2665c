/*
 * Draws an element's selection frame: on each Draw it asks the element's ITransformer for logical
 * bounds and passes them to AdornerPainter.DrawBorder. It accepts no pointer input.
 */
namespace Belrelio.Drawing
{
    /// <summary>
    /// Рамка элемента.
    /// </summary>
    public class BorderAdorner : Adorner
    {
        private IDrawingElement element;
        private ITransformer transformer;

        public BorderAdorner(IContainer container, IDrawingElement element) : base(container)
        {
            this.element = element;
            // Resolved once at construction; each Draw reads the current bounds through this
            // transformer.
            this.transformer = Container.Resolve<ITransformer>(element);
        }

        public override void Draw(IDrawingContext context)
        {
            var bounds = transformer.GetLogicalBounds();
            AdornerPainter.DrawBorder(context, ViewModel, bounds);
        }

        public override bool HitTest(Vector2D point)
        {
            // Returning false means a parent composite never routes pointer events to the frame.
            return false;
        }

        public override void DrawOverlay(IDrawingContext context)
        {
        }
    }
}
