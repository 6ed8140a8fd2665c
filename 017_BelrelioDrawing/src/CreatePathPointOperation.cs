/*
 * Adds points to the shape being drawn, creating that shape on first use. A press-and-drag starts
 * content manipulation and a change transaction, adds a point at the snapped pointer position,
 * then moves that point with the pointer until the drag ends (commit) or is cancelled (rollback).
 * A plain click adds one point in its own transaction. CreateNewPoint serves both paths and leaves
 * the new point in the point field for the drag updates.
 */
using System.Linq;
using Belrelio;

namespace Belrelio.Drawing
{
    public class CreatePathPointOperation : PathShapeOperationBase
    {
        //======================================================
        //Constructors

        public CreatePathPointOperation(IContainer container): base(container) {}

        //======================================================
        //State

        private IPathShapePoint point;

        //======================================================
        //Operation implementation

        protected override void OnStartOperation(MouseData data) {
            ViewModel.StartContentManipulation();
            
            ChangeTracker.BeginTransaction();
            // The point is created inside the transaction but before BeginOperation, so a rollback
            // on cancel discards the new point together with any shape created for it.
            CreateNewPoint(data);
            ChangeTracker.BeginOperation();
        }

        protected override void OnProceedOperation(MouseData data) {
            // Drag positions are not snapped, unlike the first position set in CreateNewPoint.
            point.Position = PathShapeService.NewShape.ToInternalPoint(ViewModel.ToModel(data.Position));
        }

        protected override void OnEndOperation(MouseData data) {
            ChangeTracker.EndOperation();
            ChangeTracker.CommitTransaction();

            ViewModel.EndContentManipulation();
        }

        protected override void OnCancelOperation(MouseData data) {
            ChangeTracker.EndOperation();
            ChangeTracker.RollbackTransaction();

            ViewModel.EndContentManipulation();
        }

        protected override void OnClick(MouseData data) {
            ChangeTracker.BeginTransaction();
            CreateNewPoint(data);
            ChangeTracker.CommitTransaction();
        }

        private void CreateNewPoint(MouseData data) {
            IPathShape shape = PathShapeService.NewShape;
            bool isShapeNew = shape == null;
            // With no shape under construction, a fresh shape with one empty figure becomes
            // NewShape and gets default values before the point is added.
            if (shape.IsNull()) {
                shape = PathShapeService.CreateShape();
                shape.Figures.Add(shape.CreateFigure());
                PathShapeService.NewShape = shape;

                Container.Resolve<IDefaultValuesService>().SetDefaultValuesTo(shape);
            }

            // Points always go into the first figure, in the shape's internal coordinates derived
            // from the snapped model position.
            this.point = PathShapeService.AddPoint(shape.Figures[0], 
                PathShapeService.NewShape.ToInternalPoint(SnapService.SnapPoint(ViewModel.ToModel(data.Position))));
            PathShapeService.SelectPoint(point, false);

            // Only a shape created in this call is inserted under the drawing root and made the
            // sole selection; later points reuse it.
            if (isShapeNew) {
                DrawingTreeUtilities.InsertElement(ViewModel.GetRootElement(), shape);
                SelectionService.Select(shape, SelectionMode.Replace);
            }
        }

        public override void DrawOverlay(IDrawingContext context) {}
    }
}
