/*
 * An abstract select tool for drawing links. A subclass supplies each new link through
 * CreateConnection. Every special operation starts a LinkToolOperation with a new connection.
 * While no handle is active, the overlay shows connect targets at the last mouse position.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams
{
    public abstract class LinkTool : SelectToolBase
    {
        /// <summary>
        /// The last mouse position from MouseMove. It is converted with ToModel before drawing.
        /// </summary>
        Vector2D currentPoint;
        ConnectTargetsManager manager;

        public LinkTool(IContainer container) : base(container)
        {
            // The manager is created with null as its second argument.
            manager = new ConnectTargetsManager(Container, null);
        }

        public override void MouseMove(MouseData data)
        {
            base.MouseMove(data);
            this.currentPoint = data.Position;
        }

        protected override Handle GetSpecialOperationHandle(MouseData data)
        {
            return new LinkToolOperation(Container, CreateConnection());
        }

        public override void DrawOverlay(IDrawingContext context)
        {
            // Connect targets are drawn only while no operation handle is active.
            if (Handle == null)
                manager.DrawOverlay(context, ViewModel.ToModel(currentPoint), null);
            base.DrawOverlay(context);
        }

        protected abstract IConnection CreateConnection();
    }
}
