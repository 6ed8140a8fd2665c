/*
 * Shows the handle adorner that matches the current fill: linear, radial or bitmap. The three
 * adorners are built once and share the fill service. Child re-reads the fill property on every
 * access, so the choice follows the property's current value.
 */
namespace Belrelio.Drawing
{
	public class FillAdorner: DecoratorAdorner
	{
		SelectionProperty<FillPattern> fillProperty;

		FillPattern fill = null;
		Adorner typeAdorner = null;

		LinearFillAdorner linearFillAdorner;
		RadialFillAdorner radialFillAdorner;
		BitmapFillAdorner bitmapFillAdorner;

		public FillAdorner (IContainer container, FillEditorService service, SelectionProperty<FillPattern> fillProperty): base (container)
		{
			Service = service;
			this.fillProperty = fillProperty;
			linearFillAdorner = new LinearFillAdorner (Container, Service);
			bitmapFillAdorner = new BitmapFillAdorner (Container, Service);
			radialFillAdorner = new RadialFillAdorner (Container, Service);
		}

		FillEditorService Service { get; }

		protected override Adorner Child {
			get {
				Update ();
				return typeAdorner;
			}
		}

		private void Update ()
		{
			this.fill = fillProperty.Value;

			// No fill or a solid fill has no handles, so there is no child adorner.
			if (fill==null) {
				typeAdorner = null;
				return;
			}
			if (fill is SolidFill) {
				typeAdorner = null;
				return;
			}
			if (fill is MultiStepLinearFill) {
				typeAdorner = linearFillAdorner;
				return;
			}
			if (fill is BitmapFill) {
				typeAdorner = bitmapFillAdorner;
				return;
			}
			if (fill is RadialFill) {
				typeAdorner = radialFillAdorner;
				return;
			}
		}

		bool IsSameFill (FillPattern fill, object elementFill)
		{
			return object.Equals (fill, elementFill);
		}
	}
}
