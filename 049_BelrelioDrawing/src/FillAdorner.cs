/*
 * Decorator adorner that passes drawing and hits to the handle adorner matching the fill
 * property's current value. It creates one adorner each for linear, radial and bitmap fills and
 * reuses them. On every read of Child it looks at the fill again and picks one of them, or none.
 */
namespace Belrelio.Drawing
{
    public class FillAdorner : DecoratorAdorner
    {
        private SelectionProperty<FillPattern> fillProperty;
        private FillPattern fill;
        private Adorner typeAdorner;

        private LinearFillAdorner linearFillAdorner;
        private RadialFillAdorner radialFillAdorner;
        private BitmapFillAdorner bitmapFillAdorner;

        public FillAdorner(IContainer container, FillEditorService service, SelectionProperty<FillPattern> fillProperty)
            : base (container)
        {
            this.Service = service;
            this.fillProperty = fillProperty;

            linearFillAdorner = new LinearFillAdorner(Container, Service);
            bitmapFillAdorner = new BitmapFillAdorner(Container, Service);
            radialFillAdorner = new RadialFillAdorner(Container, Service);
        }

        private FillEditorService Service { get; }

        protected override Adorner Child
        {
            get
            {
                // Update runs on every Child access, so a change of fill type takes effect without
                // any event subscription.
                Update();

                return typeAdorner;
            }
        }

        private void Update()
        {
            fill = fillProperty.Value;

            // Null and solid fills have no handles, so there is no child adorner.
            if (fill == null)
            {
                typeAdorner = null;

                return;
            }

            if (fill is SolidFill)
            {
                typeAdorner = null;

                return;
            }

            // Type tests go from most to least specific as listed; each match returns at once.
            if (fill is MultiStepLinearFill)
            {
                typeAdorner = linearFillAdorner;

                return;
            }

            if (fill is BitmapFill)
            {
                typeAdorner = bitmapFillAdorner;

                return;
            }

            if (fill is RadialFill)
            {
                typeAdorner = radialFillAdorner;

                return;
            }
        }

        private bool IsSameFill(FillPattern fill, object elementFill)
        {
            return object.Equals(fill, elementFill);
        }
    }
}
