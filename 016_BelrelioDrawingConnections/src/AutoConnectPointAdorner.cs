/*
 * Lets the user drag out a new connection from one port of a drawing element, snap its end to a
 * target, and commit it as one undoable change. OnStartOperation gets a fresh connection from the
 * element's IAutoConnectable, inserts it and wires its start to this port. OnProceedOperation
 * moves the free end to the cursor and asks ConnectTargetsManager to attach it. OnEndOperation
 * tries that once more and commits, while OnCancelOperation rolls back. The fields are filled only
 * by OnStartOperation, so it must run before the other operation methods.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Drawing.Connections
{
    public class AutoConnectPointAdorner : PointAdornerBase
    {
        public AutoConnectPointAdorner(IContainer container, IDrawingElement element, ConnectionPort port) : base(container, element)
        {
            this.Port = port;
        }

        public ConnectionPort Port { get; }
        private IConnection connection;
        private IInitializer connectionInitializer;
        private ConnectTargetsManager manager;

        public override Vector2D Point
        {
            // The adorner sits on the port's own point, and the empty setter ignores any attempt
            // to move it.
            get { return Port.GetPoint(null); }
            set { }
        }

        public override void DrawOverlay(IDrawingContext context)
        {
            // The manager is null until a drag has started, so nothing is overlaid before then.
            if (manager != null)
                manager.DrawOverlay(context, ViewModel.ToModel(CurrentPoint), null);
        }

        protected override Color GetColor()
        {
            return Color.FromArgb(255, 41, 129, 0);
        }

        protected override double GetRadius()
        {
            return 10;
        }

        public override void Draw(IDrawingContext context)
        {
            base.Draw(context);
            // Draws a white ring with radius 7 (10 - 3) inside the base circle.
            double radius = GetRadius() - 3;
            context.DrawEllipse(ViewPoint - new Vector2D(radius, radius), new Vector2D(radius * 2, radius * 2), null, Pen.White);
        }

        protected override void OnStartOperation(MouseData data)
        {
            connection = this.Container.Resolve<IAutoConnectable>(this.Element).CreateConnection();
            connectionInitializer = this.Container.Resolve<IInitializer>(this.connection);
            manager = new ConnectTargetsManager(Container, connection);
            // The transaction opens before insertion and connection, so a cancel's rollback
            // removes the new connection and its link.
            ChangeTracker.BeginTransaction();
            var pos = SnapService.SnapPoint(ViewModel.ToModel(data.Position));
            // Only this first position is snapped; later drag positions use the raw model point.
            this.connectionInitializer.InitPosition(Point, pos);
            ViewModel.GetRootElement().InsertElement(connection);
            ConnectionHelper.Connect(new ConnectionPoint(Port, null), new ConnectionPoint(connection.StartPort, null));
            ViewModel.StartContentManipulation(new object[] { connection });
            ChangeTracker.BeginOperation();
        }

        protected override void OnProceedOperation(MouseData data)
        {
            var pos = ViewModel.ToModel(data.Position);
            this.connectionInitializer.InitPosition(Point, pos);
            manager.TryConnect(this.connection.EndPort, pos, null);
        }

        protected override void OnEndOperation(MouseData data)
        {
            var pos = ViewModel.ToModel(data.Position);
            // Tries the end port once more at the release point, in case no move event arrived
            // there.
            manager.TryConnect(this.connection.EndPort, pos, null);
            ChangeTracker.EndOperation();
            ChangeTracker.CommitTransaction();
            ViewModel.EndContentManipulation();
        }

        protected override void OnCancelOperation(MouseData data)
        {
            ChangeTracker.EndOperation();
            // Rolls back everything since BeginTransaction, including the inserted connection.
            ChangeTracker.RollbackTransaction();
            ViewModel.EndContentManipulation();
        }

    }
}
