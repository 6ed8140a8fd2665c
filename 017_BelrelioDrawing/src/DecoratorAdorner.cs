/*
 * Wraps a single child supplied by the Child property, which is read afresh on each call and may
 * be null. Pointer down captures the child when its HitTest accepts the point, and the captured
 * child then receives all moves until up or cancel. Without a capture, entering and leaving the
 * child raise PointerEnter and PointerLeave, and the hovered child also receives each move. Draw
 * and HitTest forward to the child; DrawOverlay forwards only while it is captured.
 */
namespace Belrelio.Drawing
{
    /// <summary>
    /// Объектный класс, содержащий набор адорнеров.
    /// </summary>
    public abstract class DecoratorAdorner : Adorner
    {
        private Adorner currentAdorner;
        private Adorner hoverAdorner;

        protected abstract Adorner Child { get; }

        public DecoratorAdorner(IContainer container) : base(container)
        {
        }


        protected override void OnPointerDown(MouseData data)
        {
            base.OnPointerDown(data);
            // A miss leaves currentAdorner null, so the following move, up and cancel are not
            // forwarded as a drag.
            currentAdorner = GetAdorner(data.Position);
            if (currentAdorner != null)
            {
                currentAdorner.PointerDown(data);
            }
        }

        protected override void OnPointerMove(MouseData data)
        {
            if (currentAdorner != null)
            {
                currentAdorner.PointerMove(data);
                return;
            }

            var newHoverAdorner = GetAdorner(data.Position);

            if (hoverAdorner != newHoverAdorner)
            {
                if (hoverAdorner != null)
                {
                    hoverAdorner.PointerLeave(data);
                }

                hoverAdorner = newHoverAdorner;

                if (hoverAdorner != null)
                {
                    hoverAdorner.PointerEnter(data);
                }
            }

            // Runs after any enter, so a child just entered receives PointerEnter before its first
            // PointerMove.
            if (hoverAdorner != null)
            {
                hoverAdorner.PointerMove(data);
            }
        }

        protected override void OnPointerUp(MouseData data)
        {
            if (currentAdorner != null)
            {
                currentAdorner.PointerUp(data);
                currentAdorner = null;
            }
        }

        protected override void OnPointerCancel(MouseData data)
        {
            if (currentAdorner != null)
            {
                currentAdorner.PointerCancel(data);
                currentAdorner = null;
            }
        }


        public override void Draw(IDrawingContext context)
        {
            // Child is read into a local so the null check and the call use the same instance.
            var adorner = Child;
            if (adorner != null)
                adorner.Draw(context);
        }

        public override void DrawOverlay(IDrawingContext context)
        {
            if (currentAdorner != null)
            {
                currentAdorner.DrawOverlay(context);
            }
        }

        private Adorner GetAdorner(Vector2D point)
        {
            var adorner = Child;
            if (adorner != null && adorner.HitTest(point))
            {
                return adorner;
            }

            return null;
        }

        public override bool HitTest(Vector2D point)
        {
            var adorner = Child;
            return adorner != null && adorner.HitTest(point);
        }
    }
}
