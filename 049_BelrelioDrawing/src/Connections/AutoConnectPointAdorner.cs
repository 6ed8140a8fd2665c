/*
 * Draws a round handle on an element's connection port and, when dragged, creates a new connection
 * from that port and lets its free end be dropped onto a target. The element's IAutoConnectable
 * creates the connection. ConnectTargetsManager looks for targets to attach the end to and draws
 * their highlight. The ChangeTracker transaction and operation opened in OnStartOperation are
 * closed by OnEndOperation (commit) or OnCancelOperation (rollback).
 */
using Belrelio;

namespace Belrelio.Drawing.Connections
{
    public class AutoConnectPointAdorner : PointAdornerBase
    {
        private IConnection connection;

        private IInitializer connectionInitializer;

        private ConnectTargetsManager manager;

        public AutoConnectPointAdorner(IContainer container, IDrawingElement element, ConnectionPort port) :
            base(container, element)
        {
            Port = port;
        }

        public ConnectionPort Port { get; }

        /// <summary>
        /// The handle always sits at the port's point for a null parameter, and the empty setter
        /// means moving the handle never moves the port.
        /// </summary>
        public override Vector2D Point
        {
            get => Port.GetPoint(null);
            set { }
        }

        public override void DrawOverlay(IDrawingContext context)
        {
            if(manager != null)
            {
                manager.DrawOverlay(context, ViewModel.ToModel(CurrentPoint), null);
            }
        }

        protected override Color GetColor()
        {
            return Color.FromArgb(0xff, 0x29, 0x81, 0x00);
        }

        protected override double GetRadius()
        {
            return 10;
        }

        public override void Draw(IDrawingContext context)
        {
            base.Draw(context);

            // Draws a white inner ring 3 units inside the base circle: with radius 10 it has r1 =
            // 7, a box from ViewPoint - (7,7) of size 14×14, and no fill.
            double r1 = GetRadius() - 3;
            context.DrawEllipse(ViewPoint - new Vector2D(r1, r1), new Vector2D(r1 * 2, r1 * 2), null, Pen.White);
        }

        protected override void OnStartOperation(MouseData data)
        {
            // The connection and the initializer that positions it are resolved once per drag and
            // kept in fields for the proceed, end and overlay steps.
            connection = Container.Resolve<IAutoConnectable>(Element).CreateConnection();

            connectionInitializer = Container.Resolve<IInitializer>(connection);

            manager = new ConnectTargetsManager(Container, connection);

            ChangeTracker.BeginTransaction();

            // Only the starting point is snapped; later drag points in OnProceedOperation go to
            // the initializer as they are.
            Vector2D point = SnapService.SnapPoint(ViewModel.ToModel(data.Position));
            connectionInitializer.InitPosition(Point, point);

            DrawingTreeUtilities.InsertElement(ViewModel.GetRootElement(), connection);

            // Attaching the new connection's start to this port happens inside the transaction, so
            // a cancel rolls it back together with the insertion.
            ConnectionHelper.Connect(new ConnectionPoint(Port, null), new ConnectionPoint(connection.StartPort, null));

            ViewModel.StartContentManipulation(new object[] { connection });

            ChangeTracker.BeginOperation();
        }

        protected override void OnProceedOperation(MouseData data)
        {
            Vector2D point = ViewModel.ToModel(data.Position);
            connectionInitializer.InitPosition(Point, point);

            // Tries the end port against targets under the cursor on every move, so the overlay
            // can follow the current candidate.
            manager.TryConnect(connection.EndPort, point, null);
        }

        protected override void OnEndOperation(MouseData data)
        {
            Vector2D point = ViewModel.ToModel(data.Position);
            manager.TryConnect(connection.EndPort, point, null);

            // The operation is closed before the transaction is committed, in the reverse order of
            // how they were opened.
            ChangeTracker.EndOperation();
            ChangeTracker.CommitTransaction();
            ViewModel.EndContentManipulation();
        }

        protected override void OnCancelOperation(MouseData data)
        {
            ChangeTracker.EndOperation();
            ChangeTracker.RollbackTransaction();
            ViewModel.EndContentManipulation();
        }
    }
}
