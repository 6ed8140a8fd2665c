/*
 * Draws a move handle just outside a corner of the selection's full bounding box, and a press on
 * it starts a selection move. The point is read from the transform service on every access, so the
 * handle follows the bounds, and both setters reject writes. The base class hit-tests, colors and
 * draws the circle, and this class adds the move icon.
 */
using Belrelio.Drawing;

namespace Belrelio.Animations
{
    /// <summary>
    /// Move handle placed outside the bottom-left corner of the selection's bounds; dragging it
    /// moves the selection.
    /// </summary>
    public class AnimationMoveAdorner : OperationPointAdorner
    {
        private const double offset = 16.0;

        public AnimationMoveAdorner(IContainer container)
            : base(container)
        {
            TransformService = Container.Resolve<TransformService>();
        }

        private TransformService TransformService { get; }

        public override Vector2D Point
        {
            get
            {
                var bounds = TransformService.FullBoundingBox;
                return new Vector2D(bounds.Left, bounds.Bottom);
            }
            set { throw new System.NotSupportedException(); }
        }

        public override Vector2D ViewPoint
        {
            // The offset is in view units and grows with the adorner scale: at scale 2 the handle
            // sits 32 left of the corner and 32 along y.
            get { return ViewModel.ToView(Point) + new Vector2D(-offset, offset) * ViewModel.DrawingView.AdornerScale; }
            set { throw new System.NotSupportedException(); }
        }

        protected override Color GetColor()
        {
            return Color.FromArgb(255, 222, 153, 0);
        }

        protected override double GetRadius()
        {
            return 8.0;
        }

        protected override OperationHandle CreateOperation(MouseData data)
        {
            return new AnimationMoveSelectionOperation(Container);
        }

        protected override void DrawMark(IDrawingContext context, double r, FillPattern fill, Pen pen)
        {
            base.DrawMark(context, r, fill, pen);
            AdornerPainter.DrawMoveIcon(context, ViewPoint, r / 2, r / 5, 45, Pen.White);
        }
    }
}
