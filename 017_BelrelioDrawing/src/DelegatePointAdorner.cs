/*
 * Point adorner whose position is read and written through two caller-supplied delegates, so the
 * point can live anywhere in the element's data. Visibility can come from an optional predicate,
 * and the overlay from an optional drawing callback.
 */
using System;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Стрелочка для изменения формы полигона, точка для которого задаётся с помощью двух делегатов.
    /// </summary>
    public class DelegatePointAdorner : PointAdorner
    {
        private readonly Func<Vector2D> getPoint;
        private readonly Action<Vector2D> setPoint;
        private readonly bool showPosition;
        private readonly Action<IDrawingContext> customOverlay;

        public DelegatePointAdorner(IContainer container, IDrawingElement element, Func<Vector2D> getPoint, Action<Vector2D> setPoint, bool supportSnap = true, PointAdornerStyle adornerStyle = PointAdornerStyle.MainPoint, bool showPosition = true, Action<IDrawingContext> customOverlay = null) : base(container, element, supportSnap, adornerStyle)
        {
            this.getPoint = getPoint;
            this.setPoint = setPoint;
            this.showPosition = showPosition;
            this.customOverlay = customOverlay;
        }

        public Func<bool> IsVisibleFunc { get; set; }
        
        /// <summary>
        /// A null IsVisibleFunc means always visible.
        /// </summary>
        protected internal override bool IsVisible => IsVisibleFunc == null || IsVisibleFunc();

        public override Vector2D Point
        {
            // Each read calls getPoint, so the adorner follows the current value rather than a
            // stored copy.
            get => getPoint();
            set => setPoint(value);
        }

        public override void DrawOverlay(IDrawingContext context)
        {
            // Without a callback, nothing is drawn in the overlay.
            if (customOverlay != null)
            {
                customOverlay(context);
            }
        }
    }
}
