/*
 * Fill editing tool: its FillAdorner shows handles for the current fill, and GetOperationHandle
 * hands out a new CreateGradientOperation each time.
 */
namespace Belrelio.Drawing
{
	/// <summary>
	/// Base class for fill editing tools.
	/// </summary>
	public class FillTool: BasicTool
	{
		FillAdorner adorner;
		SelectionProperty<FillPattern> fillProperty;

		public FillTool (IContainer container, SelectionProperty<FillPattern> fillProperty): base (container)
		{
			this.fillProperty = fillProperty;
			Service = Container.Resolve <FillEditorService> ();
			adorner = new FillAdorner(Container, Service, fillProperty);
		}

		public FillEditorService Service { get; }

		protected override Handle GetOperationHandle (MouseData data)
		{
			return new CreateGradientOperation (Container, Service, fillProperty);
		}

		protected override Adorner AdornerGroup {
			get {
				return adorner;
			}
		}

		public override void DrawOverlay (IDrawingContext context)
		{
			// The source's fill bounds are drawn first so the adorners appear above them.
			Service.Source.DrawFillBounds (context);
			base.DrawOverlay (context);
		}
	}
}
