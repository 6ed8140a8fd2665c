/*
 * Base for adorners built from a list of children. Pointer down captures the topmost child whose
 * HitTest accepts the point, and that child receives the following moves and the up or cancel.
 * Without a capture, moves only track which child is hovered and raise leave and enter on it. Draw
 * paints all children in list order, while DrawOverlay forwards only to the captured child.
 */
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Объектный класс, содержащий набор адорнеров.
    /// </summary>
    public abstract class CompositeAdorner : Adorner
    {
        private Adorner currentAdorner;
        private Adorner hoverAdorner;

        protected internal abstract IList<Adorner> Children { get; }

        public CompositeAdorner(IContainer container) : base(container)
        {
        }


        protected override void OnPointerDown(MouseData data)
        {
            base.OnPointerDown(data);
            // Capture lasts until PointerUp or PointerCancel clears it; a miss stores null, and
            // the following events then reach no child.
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

            // A hover change raises leave on the old child before enter on the new one. Unlike
            // DecoratorAdorner, the hovered child receives no PointerMove here.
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
            foreach (var adorner in Children)
            {
                adorner.Draw(context);
            }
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
            // Searched from the end because later children are drawn over earlier ones, so the
            // visible top child wins where they overlap.
            for (int i = Children.Count - 1; i >= 0; i--)
            {
                if (Children[i].HitTest(point))
                {
                    return Children[i];
                }
            }

            return null;
        }


        public override bool HitTest(Vector2D point)
        {
            return GetAdorner(point) != null;
        }
    }
}
