/*
 * Moves a hitch and tries to connect its center port to LinePort targets while it moves, drawing
 * connection feedback as an overlay. StartTransform creates the ConnectTargetsManager and resolves
 * the view service that Move uses, so it must run first; EndTransform clears the manager, and
 * after that DrawOverlay draws nothing.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FloorPlans
{
	[MoveBehaviour(typeof(FloorPlanHitch))]
    public class FloorPlanHitchMoveBehaviour : MoveBehaviour<FloorPlanHitch>
    {
        ConnectTargetsManager manager;
        IViewService viewService;
        /// <summary>
        /// Last center position tested for a connection; DrawOverlay reuses it so the overlay
        /// matches the last TryConnect.
        /// </summary>
        private Vector2D drawingPoint;
        public override void StartTransform()
        {
            base.StartTransform();
            this.manager = new ConnectTargetsManager(Container, Element);
            this.viewService = Container.Resolve<IViewService>();
        }

        public override void Move(Vector2D delta)
        {
            base.Move(delta);
            drawingPoint = Element.Center;
            viewService.ViewModel.ToView(drawingPoint);
            // Runs after base.Move so the connection is tried from the already moved Center.
            manager.TryConnect(Element.CenterPort, drawingPoint, port => port is LinePort);
            
        }

        public override void EndTransform()
        {
            base.EndTransform();
            this.manager = null;
        }
        public override void DrawOverlay(IDrawingContext context)
        {
            if (this.manager != null)
            {
                this.manager.DrawOverlay(context, drawingPoint, port => port is LinePort);
            }
        }
	}
}
