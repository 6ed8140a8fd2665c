/*
 * Draws and drags three handles that edit the affine transform of the bitmap fill held by the fill
 * editor service. Each handle is a ControlPoint that takes a fixed spot of the unit fill square
 * through the fill transform and the source's fill-to-global mapping, and can write a new
 * transform back from a pointer position. On pointer down the adorner keeps the current fill and
 * picks the handle under the cursor. Each drag step clones that kept fill, lets the handle rewrite
 * the clone's transform, seals it and stores it through the service. Start and end or cancel wrap
 * the whole drag in one change-tracker transaction that is either committed or rolled back.
 */
namespace Belrelio.Drawing
{
    public class BitmapFillAdorner : Adorner
    {
        private IDrawingProcessor processor;
        /// <summary>
        /// Fill as it was at pointer down; every drag step starts from this snapshot rather than
        /// from the fill written by the previous step, so the result depends only on the current
        /// pointer position.
        /// </summary>
        private BitmapFill editedFill;
        /// <summary>
        /// Handle chosen on pointer down and moved by every following drag step.
        /// </summary>
        private ControlPoint currentControlPoint;

        private ControlPoint centerControlPoint = new CenterControlPoint();
        private ControlPoint transformControlPoint1 = new TransformControlPoint1();
        private ControlPoint transformControlPoint2 = new TransformControlPoint2();
        /// <summary>
        /// Radius in view units, used both as the hit-test distance and as the radius of the drawn
        /// handle circles.
        /// </summary>
        private const double Radius = 10;
        /// <summary>
        /// The wide black solid pen is drawn first and the narrow white dotted pen over it, so
        /// guide lines stay visible on both light and dark content.
        /// </summary>
        private readonly Pen pathPen1 = new Pen(FillPattern.Black, 4, LinePattern.Solid, 0, StrokeCap.Round, StrokeJoin.Round);
        private static readonly Pen pathPen2 = new Pen(FillPattern.White, 2, LinePattern.Dot, 0, StrokeCap.Round, StrokeJoin.Round);

        public BitmapFillAdorner(IContainer container, FillEditorService service)
            : base (container)
        {
            this.FillService = service;
        }

        private FillEditorService FillService { get; }

        /// <summary>
        /// Resolved from the container on first access and cached in the field afterwards.
        /// </summary>
        private IDrawingProcessor Processor => processor ?? (processor = Container.Resolve<IDrawingProcessor>());

        protected override void OnPointerDown(MouseData data)
        {
            // Snapshot taken before hit testing, so later drag steps use the fill as it was when
            // the drag began.
            editedFill = GetFill();

            // Handles are tested in the order center, first transform handle, second transform
            // handle; where circles overlap, the earlier one wins.
            if (HitTestPoint(centerControlPoint, data.Position))
            {
                currentControlPoint = centerControlPoint;

                return;
            }

            if (HitTestPoint(transformControlPoint1, data.Position))
            {
                currentControlPoint = transformControlPoint1;

                return;
            }

            if (HitTestPoint(transformControlPoint2, data.Position))
            {
                currentControlPoint = transformControlPoint2;

                return;
            }
        }

        protected override void OnStartOperation(MouseData data)
        {
            // Start order is view manipulation, then transaction, then operation; end and cancel
            // close them in reverse order.
            ViewModel.DrawingView.StartContentManipulation();
            ChangeTracker.BeginTransaction();
            ChangeTracker.BeginOperation();
        }

        protected override void OnProceedOperation(MouseData data)
        {
            // Cloning the snapshot leaves editedFill untouched, so each step replaces the previous
            // step's result instead of adding to it.
            var fill = editedFill.GetTypedClone();

            // The pointer arrives in view coordinates; ToModel converts it to model space, and the
            // handle converts it further into fill space.
            currentControlPoint.SetPoint(FillService, fill, ViewModel.ToModel(data.Position));
            // The clone is sealed before it goes to the service, which writes it to the current
            // source.
            fill.Seal();
            FillService.Fill = fill;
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
            // Rolling back the transaction discards every fill written during the drag.
            ChangeTracker.RollbackTransaction();
            ViewModel.DrawingView.EndContentManipulation();
        }

        /// <summary>
        /// Null when the current fill is not a bitmap fill, which makes Draw and the hit tests do
        /// nothing.
        /// </summary>
        private BitmapFill GetFill() => FillService.Fill as BitmapFill;

        public override void Draw(IDrawingContext context)
        {
            var fill = GetFill();

            if (fill != null)
            {
                Draw(context, fill);
            }
        }

        /// <summary>
        /// Guide lines run from the center to each transform handle and are drawn before the
        /// circles, so the circles cover the line ends.
        /// </summary>
        protected virtual void Draw(IDrawingContext context, BitmapFill fill)
        {
            var r1 = Radius;
            // Handle positions are converted to view space so that Radius is measured in view
            // units regardless of zoom.
            var point1 = ViewModel.ToView(centerControlPoint.GetPoint(FillService, fill));
            var point2 = ViewModel.ToView(transformControlPoint1.GetPoint(FillService, fill));
            var point3 = ViewModel.ToView(transformControlPoint2.GetPoint(FillService, fill));

            context.DrawLine(point1, point2, pathPen1);
            context.DrawLine(point1, point2, pathPen2);
            context.DrawLine(point1, point3, pathPen1);
            context.DrawLine(point1, point3, pathPen2);

            DrawPoint(context, r1, point1);
            DrawPoint(context, r1, point2);
            DrawPoint(context, r1, point3);
        }

        private static void DrawPoint(IDrawingContext context, double r, Vector2D center)
        {
            // Example with r = 10: a white disc with a black outline in a 20 by 20 box at center
            // minus (10, 10); then an unfilled white ring of radius 11 in a 22 by 22 box around
            // it.
            context.DrawEllipse(center - new Vector2D(r, r), new Vector2D(r * 2, r * 2), FillPattern.White, Pen.Black);
            context.DrawEllipse(center - new Vector2D(r + 1, r + 1), new Vector2D((r + 1) * 2, (r + 1) * 2), null, Pen.White);
        }

        public override void DrawOverlay(IDrawingContext context)
        {
            // The overlay pass draws the same handles as Draw.
            Draw(context);
        }

        private bool HitTestPoint(ControlPoint controlPoint, Vector2D point)
        {
            var fill = GetFill();
            if (fill == null)
            {
                return false;
            }

            var p = ViewModel.ToView(controlPoint.GetPoint(FillService, fill));

            // Strict comparison: a point exactly Radius away from a handle does not hit it.
            return (p - point).Length < Radius;
        }

        public override bool HitTest(Vector2D point)
        {
            return HitTestPoint(centerControlPoint, point)
                || HitTestPoint(transformControlPoint1, point)
                || HitTestPoint(transformControlPoint2, point);
        }

        /// <summary>
        /// A handle maps a spot of the bitmap fill to a global point and changes the fill transform
        /// so that spot follows a new global point.
        /// </summary>
        public abstract class ControlPoint
        {
            public abstract Vector2D GetPoint(FillEditorService fillService, BitmapFill fill);
            public abstract void SetPoint(FillEditorService fillService, BitmapFill fill, Vector2D point);
        }

        public sealed class CenterControlPoint : ControlPoint
        {
            public override Vector2D GetPoint(FillEditorService fillService, BitmapFill fill)
            {
                // The unit point (0.5, 0.5) goes through the fill transform into fill space, then
                // through the source into global space.
                return fillService.Source.ToGlobalSpace(fill.Transform.Apply(new Vector2D(0.5, 0.5)));
            }

            public override void SetPoint(FillEditorService fillService, BitmapFill fill, Vector2D point)
            {
                // The target is converted to fill space first, so the translation is measured in
                // the same space as the transformed center. Example with an identity transform and
                // a target mapping to (0.7, 0.5): the translation is (0.2, 0).
                point = fillService.Source.ToFillSpace(point);

                var p1 = fill.Transform.Apply(new Vector2D(.5, .5));
                var p2 = point;

                fill.Transform *= AffineTransform.CreateTranslateTransform(p2 - p1);
            }
        }

        public sealed class TransformControlPoint1 : ControlPoint
        {
            public override Vector2D GetPoint(FillEditorService fillService, BitmapFill fill)
            {
                return fillService.Source.ToGlobalSpace(fill.Transform.Apply(new Vector2D(1, 0.5)));
            }

            public override void SetPoint(FillEditorService fillService, BitmapFill fill, Vector2D point)
            {
                var p1 = fill.Transform.Apply(new Vector2D(.5, .5));
                // p2 runs from the center to the current handle and p3 from the center to the
                // pointer, both in fill space; a1 is the angle between them and l1 their length
                // ratio.
                var p2 = fill.Transform.Apply(new Vector2D(1, 0.5)) - p1;
                var p3 = fillService.Source.ToFillSpace(point) - p1;
                var a1 = p3.Angle - p2.Angle;
                var l1 = 1.0;

                // Guard for a handle that coincides with the center: the scale then stays 1 and
                // only rotation applies. Example: p2 length 0.5 and p3 length 1 give k = 2.
                if (p2.Length > 0)
                {
                    l1 = p3.Length / p2.Length;
                }

                var angle = a1;
                var k = l1;

                // Moving the center to the origin, rotating, scaling uniformly by k and moving
                // back rotates and scales the fill about its center; the aspect ratio is kept.
                fill.Transform *= AffineTransform.CreateTranslateTransform(-p1)
                    * AffineTransform.CreateRotateTransform(angle)
                    * AffineTransform.CreateScaleTransform(new Vector2D(k, k))
                    * AffineTransform.CreateTranslateTransform(p1);
            }
        }

        public sealed class TransformControlPoint2 : ControlPoint
        {
            public override Vector2D GetPoint(FillEditorService fillService, BitmapFill fill)
            {
                return fillService.Source.ToGlobalSpace(fill.Transform.Apply(new Vector2D(0.5, 0)));
            }

            public override void SetPoint(FillEditorService fillService, BitmapFill fill, Vector2D point)
            {
                // p1, p2 and p3 are the center, the right handle and the top handle in fill space.
                var p1 = fill.Transform.Apply(new Vector2D(.5, .5));
                var p2 = fill.Transform.Apply(new Vector2D(1, 0.5));
                var p3 = fill.Transform.Apply(new Vector2D(.5, 0.0));
                // p4 and p5 repeat p1 and p2, so among the three targets only the third differs
                // from its source point: the pointer in fill space takes the place of the top
                // handle.
                var p4 = p1;
                var p5 = p2;
                var p6 = fillService.Source.ToFillSpace(point);
                fill.Transform *= AffineTransform.CreateByPoints(p1, p2, p3, p4, p5, p6);
            }
        }
    }
}
