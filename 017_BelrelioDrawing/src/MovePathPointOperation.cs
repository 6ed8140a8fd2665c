/*
 * Drags the pressed path point together with every other selected point; on a click it selects the
 * point or closes the shape being drawn. The drag keeps the point's start position and the total
 * displacement applied so far. Each move computes only the remaining step toward the snapped
 * pointer and adds it to all selected points in their shapes' external coordinates. Changes are
 * committed on end and rolled back on cancel.
 */
using System.Linq;
using Belrelio;

namespace Belrelio.Drawing
{
    public class MovePathPointOperation : PathShapeOperationBase
    {
        //======================================================
        //Constructors

        public MovePathPointOperation(IContainer container, IPathShapePoint point): base(container) {
            this.point = point;
        }

        //======================================================
        //State

        private IPathShapePoint point;
        private Vector2D accumulatedDelta;
        private Vector2D startPointPosition;
        
        //======================================================
        //Operation implementation

        protected override void OnStartOperation(MouseData data) {
            // An unselected point is selected first so that it moves; an already selected point
            // keeps the existing selection, so the whole group moves.
            if (!PathShapeService.SelectedPoints.Contains(point)) {
                PathShapeService.SelectPoint(point, data.ShiftPressed || PathShapeService.SelectMany);
            }
            
            startPointPosition = point.Figure.Shape.ToExternalPoint(point.Position);
            accumulatedDelta = Vector2D.Empty;

            ViewModel.StartContentManipulation();

            ChangeTracker.BeginTransaction();
            ChangeTracker.BeginOperation();
        }

        protected override void OnProceedOperation(MouseData data) {
            // The step is incremental: for a start of (10,10), a first snapped pointer at (15,10)
            // gives (5,0), and a next one at (18,10) gives 18-10-5 = 3, so (3,0). The total stays
            // snapped pointer minus start, so the grabbed point lands on the snapped pointer.
            Vector2D delta = SnapService.SnapPoint(ViewModel.ToModel(data.Position)) - startPointPosition - accumulatedDelta;
            
            foreach (IPathShapePoint selectedPoint in PathShapeService.SelectedPoints) {
                // Going through external coordinates moves points of differently transformed
                // shapes by the same model distance.
                Vector2D p = selectedPoint.Figure.Shape.ToExternalPoint(selectedPoint.Position);
                p += delta;
                selectedPoint.Position = selectedPoint.Figure.Shape.ToInternalPoint(p);
            }

            accumulatedDelta += delta;
        }

        protected override void OnClick(MouseData data) {
            // In new-shape mode, a click on the first point of a figure holding more than one
            // point closes the first figure of NewShape and leaves that mode, both in one
            // transaction.
            if (PathShapeService.CreateNewShapeMode) {
                if (point.Figure.Points.IndexOf(point) == 0) {
                    if (point.Figure.Points.Count > 1) {
                        ChangeTracker.BeginTransaction();
                        PathShapeService.CloseCurve(PathShapeService.NewShape.Figures[0]);
                        PathShapeService.CreateNewShapeMode = false;
                        ChangeTracker.CommitTransaction();
                        return;
                    }
                }
            }

            // Any other click selects the point, adding it to the selection when Shift is held or
            // SelectMany is set.
            PathShapeService.SelectPoint(point, data.ShiftPressed || PathShapeService.SelectMany);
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

        public override void DrawOverlay(IDrawingContext context) {}
    }
}
