/*
 * Canvas tool for fills: any drag becomes a new gradient operation on the fill property. A
 * FillAdorner shows handles for the current fill type, and the overlay first outlines the active
 * source's fill bounds.
 */
namespace Belrelio.Drawing
{
    public class FillTool : BasicTool
    {
        private SelectionProperty<FillPattern> fillProperty;
        private FillAdorner adorner;

        public FillTool(IContainer container, SelectionProperty<FillPattern> fillProperty)
            : base(container)
        {
            this.fillProperty = fillProperty;
            Service = container.Resolve<FillEditorService>();
            adorner = new FillAdorner(Container, Service, fillProperty);
        }

        public FillEditorService Service { get; }

        protected override Handle GetOperationHandle(MouseData data)
        {
            // A new operation is created for each drag, so the gradient template is chosen again
            // from the current fill every time.
            return new CreateGradientOperation(Container, Service, fillProperty);
        }

        protected override Adorner AdornerGroup => adorner;

        public override void DrawOverlay(IDrawingContext context)
        {
            // Bounds are drawn before the base overlay so the handles appear on top; this needs
            // the service's Source to be set.
            Service.Source.DrawFillBounds(context);
            base.DrawOverlay(context);
        }
    }
}
