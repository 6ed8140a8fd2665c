/*
 * Erases path points with an eraser pointer. Pointer down opens a change transaction. Every
 * pointer event up to release deletes a point of a selected path shape lying within 10 view units
 * of the pointer. Release and cancel both commit, so a cancelled stroke keeps what it already
 * erased. DrawOverlay marks each point with a cross of matching size, red when selected and blue
 * otherwise.
 */
using System;
using System.Linq;
using Belrelio;

namespace Belrelio.Drawing
{
    public class ErasePathPointOperation : PathShapeOperationBase
    {
        //======================================================
        //Constructors

        public ErasePathPointOperation(IContainer container): base(container) {}

        //======================================================
        //Events processing

        protected override void OnPointerDown(MouseData data) {
            ChangeTracker.BeginTransaction();
            DeletePoint(data);
        }

        protected override void OnPointerUp(MouseData data) {
            ChangeTracker.CommitTransaction();
        }

        protected override void OnPointerCancel(MouseData data) {
            ChangeTracker.CommitTransaction();
        }

        protected override void OnPointerMove(MouseData data) {
            DeletePoint(data);
        }

        //======================================================
        //Operation implementation

        private void DeletePoint(MouseData data) {
            // Shapes are searched in selection order, and figures and points in stored order;
            // items that are not path shapes are skipped.
            foreach (object item in SelectionService.Selection) {
                IPathShape shape = item as IPathShape;
                if (shape != null) {
                    foreach (IPathShapeFigure curve in shape.Figures) {
                        foreach (IPathShapePoint point in curve.Points) {
                            // The point is mapped from internal to model to view coordinates, so
                            // the 10-unit reach is measured in view units.
                            if ((ViewModel.ToView(shape.ToExternalPoint(point.Position)) - data.Position).Length < 10) {
                                PathShapeService.DeleteCollectionPoints(new[] {point});
                                // Returning right after the deletion removes at most one point per
                                // event and stops the loops over collections that were just
                                // changed.
                                return;
                            }
                        }
                    }
                }
            }
        }
        
        public override void DrawOverlay(IDrawingContext context) {
            double ll = 10;
            foreach (object item in SelectionService.Selection) {
                IPathShape shape = item as IPathShape;
                if ((object)shape != null) {
                    foreach (IPathShapeFigure curve in shape.Figures) {
                        foreach (IPathShapePoint point in curve.Points) {
                            Vector2D p = ViewModel.ToView(shape.ToExternalPoint(point.Position));
                            Pen penBlue = Pen.Blue;
                            if (PathShapeService.SelectedPoints.Contains(point)) { penBlue = Pen.Red; }
                            // The diagonals from p-(10,10) to p+(10,10) and from p-(10,-10) to
                            // p+(10,-10) form an X 20 units wide, centred on the point.
                            context.DrawLine(p - new Vector2D(ll, ll), p + new Vector2D(ll, ll), penBlue);
                            context.DrawLine(p - new Vector2D(ll, -ll), p + new Vector2D(ll, -ll), penBlue);
                        }
                    }
                }
            }
        }
    }
}
