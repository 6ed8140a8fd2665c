/*
 * Drags one Bezier control handle of a path point. The constructor fixes the point and which of
 * its handles to move. The drag runs inside a change transaction, and each move places the handle
 * at the snapped pointer position converted into the owning shape's internal coordinates. End
 * commits, cancel rolls back, and a click without a drag changes nothing.
 */
using Belrelio;

namespace Belrelio.Drawing
{
    public class MoveControlPointOperation : PathShapeOperationBase
    {
        //======================================================
        //Constructors

        public MoveControlPointOperation(IContainer container, IPathShapePoint point, PathControlPointKind pointKind): base(container) {
            this.point = point;
            this.pointKind = pointKind;
        }

        //======================================================
        //State

        private IPathShapePoint point;
        private PathControlPointKind pointKind;
        
        //======================================================
        //Operation implementation

        protected override void OnStartOperation(MouseData data) {
            ViewModel.StartContentManipulation();

            ChangeTracker.BeginTransaction();
            ChangeTracker.BeginOperation();
        }

        protected override void OnProceedOperation(MouseData data) {
            // Snapping happens in model coordinates before the conversion into the shape's
            // internal coordinates.
            PathShapeUtilities.MoveControlPoint(point, pointKind, point.Figure.Shape.ToInternalPoint(SnapService.SnapPoint(ViewModel.ToModel(data.Position))));
        }

        protected override void OnClick(MouseData data) {}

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
