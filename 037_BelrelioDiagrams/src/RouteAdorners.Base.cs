/*
 * Base for adorners that drag one point of a connection's custom route. MouseDown records the
 * start state, opens an operation and tells the RouteAdornerGroup that editing started. MouseMove
 * turns the mouse offset into a model point and passes it to the subclass's UpdateRoute. MouseUp
 * ends the operation and the group edit. Subclasses supply ComputePoint for the resting position.
 */
using Belrelio.Drawing;
using System.Windows;

namespace Belrelio.Diagrams
{
    public abstract class RouteAdornerBase : PointAdornerBase
    {
        public RouteAdornerBase(IContainer container, IDrawingElement element, RouteAdornerGroup adornerGroup)
            : base(container, element, "CustomRoute,StartPoint,EndPoint", InvalidateMode.Dragging)
        {
            this.Connection = element as Connection;
            this.AdornerGroup = adornerGroup;
        }

        public Connection Connection { get; private set; }

        public RouteAdornerGroup AdornerGroup { get; private set; }

        protected override void UpdateProperties()
        {
            // While dragging, the handle follows the raw drag point rather than the position
            // recomputed from the route.
            if (drag)
            {
                this.Point = this.View.ToView(dragPoint);
            }
            else
            {
                this.Point = this.View.ToView(this.ComputePoint());
            }
        }

        protected CustomRoute StartRoute { get; private set; }

        protected virtual CustomRoute CustomRouteCorrecting(CustomRoute customRoute)
        {
            return customRoute;
        }

        /// <summary>
        /// The last model-space point produced by MouseMove; shown while dragging.
        /// </summary>
        protected Vector2D dragPoint;

        private bool pressed;
        private bool drag;
        private Vector2D startMousePoint;
        private Vector2D startControlPoint;

        protected abstract Vector2D ComputePoint();

        protected abstract void UpdateRoute(Vector2D point);

        public override void MouseDown(MouseData data)
        {
            base.MouseDown(data);

            pressed = true;
            ChangeTracker.BeginOperation();
            this.startMousePoint = data.Position;
            this.startControlPoint = this.View.ToModel(this.Point);
            // StartRoute keeps the route as it was at press time, after the subclass's correction,
            // for UpdateRoute to work from.
            this.StartRoute = this.CustomRouteCorrecting(this.Connection.CustomRoute);
            this.AdornerGroup.StartEdit(this);
        }

        public override void MouseMove(MouseData data)
        {
            if (pressed)
            {
                drag = true;

                // Adds the whole mouse offset, converted to model size, to the press-time point,
                // so rounding does not build up over many moves.
                var p = this.startControlPoint +
                    this.View.SizeToModel(data.Position - this.startMousePoint);

                this.dragPoint = p;

                UpdateRoute(p);
            }
        }

        public override void MouseUp(MouseData data)
        {
            base.MouseUp(data);

            if (pressed)
            {
                pressed = false;
                drag = false;
                // Matches the BeginOperation in MouseDown; it runs only if a press was recorded.
                ChangeTracker.EndOperation();
                this.AdornerGroup.EndEdit();
            }
        }

        public override Style GetControlStyle()
        {
            return AdornerStyles.Resize1D;
        }
    }
}
