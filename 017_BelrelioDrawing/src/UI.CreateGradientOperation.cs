/*
 * Drags out a linear gradient for the fill property, running from where the pointer was pressed to
 * where it is now. A plain click selects an element instead. The starting gradient is chosen once,
 * when the drag starts. Each move clones it with new end points and writes it to the fill property
 * inside one change-tracker transaction.
 */
using System;

namespace Belrelio.Drawing
{
	/// <summary>
	/// Create gradient operation.
	/// </summary>
	public class CreateGradientOperation: OperationHandle
	{
		public CreateGradientOperation(IContainer container, FillEditorService fillService, SelectionProperty<FillPattern> fillProperty):base(container)
		{
			this.fillProperty = fillProperty;
			FillService = fillService;
		}

		private FillEditorService FillService { get; }

		SelectionProperty<FillPattern> fillProperty;

		MultiStepLinearFill gradientFill;
		
		protected override void OnStartOperation (MouseData data)
		{
			// An existing linear gradient keeps its stops. With no fill, the service's default
			// colors are used. Any other fill becomes a gradient from its replace color at offset
			// 0 to white at 1.
			var fill = fillProperty.Value;
			if (fill is MultiStepLinearFill) {
				gradientFill = fill as MultiStepLinearFill;
			} else if (fill==null) {
				gradientFill = new MultiStepLinearFill ()
				{
					Stops = {
						new GradientFillStop (FillService.DefaultStartColor, 0),
						new GradientFillStop (FillService.DefaultEndColor, 1.0)
					}
				};
			} else {
				gradientFill = new MultiStepLinearFill ()
				{
					Stops = {
						new GradientFillStop (fill.GetReplaceColor(), 0),
						new GradientFillStop (Color.White, 1.0)
					}
				};
			}
			ViewModel.DrawingView.StartContentManipulation ();
			ChangeTracker.BeginTransaction ();
			ChangeTracker.BeginOperation ();
		}

		protected override void OnProceedOperation (MouseData data)
		{
			var fill = gradientFill.GetTypedClone ();
			// Both points go view to model to fill space; StartPoint stays at the press position
			// while the end follows the pointer.
			fill.StartPoint = FillService.Source.ToFillSpace(ViewModel.ToModel(StartPoint));
			fill.EndPoint = FillService.Source.ToFillSpace(ViewModel.ToModel(data.Position));
			// Records whether the source's fill space is absolute, matching the space the points
			// were converted into.
			fill.Absolute = FillService.Source.IsAbsoluteSpace;
			fill.Seal ();
			fillProperty.Value = fill;
		}

		protected override void OnEndOperation (MouseData data)
		{
			ChangeTracker.EndOperation ();
			ChangeTracker.CommitTransaction ();
			ViewModel.DrawingView.EndContentManipulation ();
		}

		protected override void OnCancelOperation (MouseData data)
		{
			ChangeTracker.EndOperation ();
			ChangeTracker.RollbackTransaction ();
			ViewModel.DrawingView.EndContentManipulation ();
		}

		public override void DrawOverlay (IDrawingContext context)
		{
		}

		protected override void OnClick (MouseData data)
		{
			// Selects the element under the click, replacing the selection; nothing changes when
			// no element is hit.
			IDrawingElement element = ViewModel.HitTest (ViewModel.ToModel (data.Position)).Outward ();
			if (element!=null) {
				SelectionService.Select (element, SelectionMode.Replace);
			}
		}
	}
}
