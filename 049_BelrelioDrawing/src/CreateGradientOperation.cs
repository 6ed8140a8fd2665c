/*
 * Mouse operation that creates a linear gradient by dragging. The start of a drag picks a template
 * gradient from the current fill. Each step writes a sealed copy of that template into the fill
 * property, with start and end points taken from the drag start and the current pointer in fill
 * space. A single change-tracker transaction covers the whole drag. A click without a drag selects
 * the element under the pointer.
 */
namespace Belrelio.Drawing
{
    public class CreateGradientOperation : OperationHandle
    {
        private SelectionProperty<FillPattern> fillProperty;
        private MultiStepLinearFill gradientFill;

        public CreateGradientOperation(IContainer container, FillEditorService fillService, SelectionProperty<FillPattern> fillProperty)
            : base(container)
        {
            this.fillProperty = fillProperty;
            this.FillService = fillService;
        }

        private FillEditorService FillService { get; }

        protected override void OnStartOperation(MouseData data)
        {
            var original = fillProperty.Value;

            // Template choice: an existing multi-step gradient keeps its stops; no fill gives the
            // service's default colors; any other fill runs from its replace color to white.
            if (original is MultiStepLinearFill)
            {
                gradientFill = original as MultiStepLinearFill;
            }
            else if (original == null)
            {
                gradientFill = new MultiStepLinearFill
                {
                    Stops =
                    {
                        new GradientFillStop(FillService.DefaultStartColor, 0.0),
                        new GradientFillStop(FillService.DefaultEndColor, 1.0),
                    }
                };
            }
            else
            {
                gradientFill = new MultiStepLinearFill
                {
                    Stops =
                    {
                        new GradientFillStop(original.GetReplaceColor(), 0.0),
                        new GradientFillStop(Color.White, 1.0),
                    }
                };
            }

            ViewModel.DrawingView.StartContentManipulation();
            ChangeTracker.BeginTransaction();
            ChangeTracker.BeginOperation();
        }

        protected override void OnProceedOperation(MouseData data)
        {
            // Each step clones the template, so the template's points never change and every step
            // is computed from scratch.
            var linearGradientFill = gradientFill.GetTypedClone();

            // Both points go from view to model coordinates, then through the source into fill
            // space; with a relative source they come out as fractions of the element's fill
            // bounds.
            linearGradientFill.StartPoint = FillService.Source.ToFillSpace(ViewModel.ToModel(StartPoint));
            linearGradientFill.EndPoint = FillService.Source.ToFillSpace(ViewModel.ToModel(data.Position));
            // The gradient records whether its points are absolute, as the source reports.
            linearGradientFill.Absolute = FillService.Source.IsAbsoluteSpace;
            linearGradientFill.Seal();
            // The result is written straight to the fill property, not through the service; the
            // service learns of it when the source reports the property change.
            fillProperty.Value = linearGradientFill;
        }

        protected override void OnEndOperation(MouseData data)
        {
            ChangeTracker.EndOperation();
            ChangeTracker.CommitTransaction();
            ViewModel.DrawingView.EndContentManipulation();
        }

        protected override void OnCancelOperation(MouseData data)
        {
            ChangeTracker.EndOperation();
            ChangeTracker.RollbackTransaction();
            ViewModel.DrawingView.EndContentManipulation();
        }

        /// <summary>
        /// An empty override: the operation draws no overlay of its own.
        /// </summary>
        public override void DrawOverlay(IDrawingContext context)
        {
        }

        protected override void OnClick(MouseData data)
        {
            // The element hit at the click point is passed through DrawingTreeUtilities.Outward
            // before it is selected; a null result leaves the selection unchanged.
            var item = DrawingTreeUtilities.Outward(ViewModel.HitTest(ViewModel.ToModel(data.Position)));

            if (item != null)
            {
                SelectionService.Select(item, SelectionMode.Replace);
            }
        }
    }
}
