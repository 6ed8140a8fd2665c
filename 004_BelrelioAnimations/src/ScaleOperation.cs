/*
 * Scales the selection while the mouse is dragged, snapping the dragged handle. The handle's
 * anchor is fixed in model coordinates when the operation is built. On start, a snap session opens
 * and control snap lines are laid through the anchor. On each move, the pointer's offset from the
 * anchor is snapped, and the snapped point goes to TransformService.Scale. The latest snap result
 * is kept so DrawOverlay can draw hints.
 */
using Belrelio.Drawing;
using System.Linq;
using Belrelio;

namespace Belrelio.Animations
{
    public class ScaleOperation : TransformOperation
    {
        private Vector2D relativePivotPoint;
        private Vector2D resizePoint;
        private Vector2D absoluteResizePoint;
        private bool useRelativePivot;
        private bool lockAspect;
        private bool ignoreX;
        private bool ignoreY;

        private SnapLine[] startSnapLines;
        private Belrelio.Drawing.SnapData snapData;

        public ScaleOperation(IContainer container, Vector2D relativePivotPoint, bool useRelativePivot, Vector2D resizePoint, bool lockAspect, bool ignoreX, bool ignoreY)
            : base(container)
        {
            this.relativePivotPoint = relativePivotPoint;
            this.useRelativePivot = useRelativePivot;
            this.resizePoint = resizePoint;
            this.lockAspect = lockAspect;
            this.ignoreX = ignoreX;
            this.ignoreY = ignoreY;
            // The anchor is computed once here, so every later move is measured from where the
            // handle began.
            this.absoluteResizePoint = TransformService.TransformTarget.GetAnchorPoint(resizePoint);
        }

        protected override void OnStartOperation(MouseData data)
        {
            base.OnStartOperation(data);

            if (SnapService.DynamicGrid)
            {
                // With the dynamic grid on, the snap targets are the surface elements that
                // GetOtherElementList returns for the current selection. Otherwise the session
                // gets null.
                SnapService.NewSnapSession(MoveSelectionOperationBase.GetOtherElementList(SelectionService.Selection.OfType<IDrawingElement>(), ViewModel.GetElementsOnSurface(true)));
            }
            else
            {
                SnapService.NewSnapSession(null);
            }

            SnapLine hor = new SnapLine(absoluteResizePoint, Direction.Horizontal, SnapLineKind.Control);
            SnapLine vert = new SnapLine(absoluteResizePoint, Direction.Vertical, SnapLineKind.Control);

            // With ignoreX only the vertical line is kept, and with ignoreY only the horizontal
            // one. If both flags are set, ignoreX wins.
            if (ignoreX)
            {
                startSnapLines = new SnapLine[]  { vert };
            } else if (ignoreY)
            {
                startSnapLines = new SnapLine[] { hor };
            }
            else 
            {
                startSnapLines = new SnapLine[] { hor, vert };
            }
        }

        protected override void OnProceedOperation(MouseData data)
        {
            // The offset is in model units. For example, anchor (100,50) and pointer (107,52) give
            // (7,2).
            Vector2D curPos = ViewModel.ToModel(data.Position) - absoluteResizePoint;

            // The snap tolerance is 10 view units, converted to model size so it stays the same on
            // screen at any zoom.
            snapData = SnapService.Snap(startSnapLines, curPos, ViewModel.SizeToModel(10d));

            // The snapped offset is added back to the anchor to get an absolute model point.
            Vector2D curPosSnapped = absoluteResizePoint + snapData.ResultOffset;

            TransformService.Scale(resizePoint, curPosSnapped, lockAspect, ignoreX, ignoreY);
        }

        public override void DrawOverlay(IDrawingContext context)
        {
            AdornerPainter.DrawSnapHints(context, ViewModel, snapData);
        }
    }
}
