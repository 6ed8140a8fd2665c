/*
 * Draws an arrow handle outside an element and, when dragged, creates a new connection from one of
 * its ports. A short drag clones the element as a neighbour below it, joined by the connection. A
 * longer drag tries to attach the connection's end to a target, and if nothing takes it, places a
 * clone at the drop point. The new connection and the neighbour are both made inside one
 * ChangeTracker transaction, which end commits and cancel rolls back.
 */
using Belrelio;
using System;

namespace Belrelio.Drawing.Connections
{
    public class OutsideConnectAdorner : OutsideAdorner
    {
        /// <summary>
        /// Compared with the drag distance in view coordinates (data.Position before ToModel): a
        /// release within 10 units of the press counts as a click.
        /// </summary>
        private const int MinimalCreateDistance = 10;

        private IConnection connection;

        private IInitializer connectionInitializer;

        private ConnectTargetsManager manager;

        /// <summary>
        /// Gap in model units between the port point and the neighbour placed by a click.
        /// </summary>
        public const int NeighborDistanceFromElement = 40;

        /// <summary>
        /// The (0, 1) vector is passed to OutsideAdorner, the same downward direction
        /// CreateNeighbor places a clicked neighbour in.
        /// </summary>
        public OutsideConnectAdorner(IContainer container, IDrawingElement element, ConnectionPort port) :
            base(container, element, new Vector2D(0, 1), false, null)
        {
            Port = port;
        }

        public ConnectionPort Port { get; private set; }

        public ConnectionParameter PortParameter { get; private set; }


        protected override Color GetColor()
        {
            return Color.FromArgb(0xff, 0x29, 0x81, 0x00);
        }

        protected override void DrawIcon(IDrawingContext context, Vector2D center, double r)
        {
            AdornerPainter.DrawArrowIcon(context, center, r / 2, r / 2, 90, 40, Pen.White);
        }

        /// <summary>
        /// The anchor the connection starts from and the neighbour is placed against; subclasses
        /// may override it to anchor elsewhere.
        /// </summary>
        protected virtual Vector2D GetPointInternal()
        {
            return Port.GetPoint(PortParameter);
            
        }

        protected override void OnStartOperation(MouseData data)
        {
            connection = Container.Resolve<IAutoConnectable>(Element).CreateConnection();

            connectionInitializer = Container.Resolve<IInitializer>(connection);

            manager = new ConnectTargetsManager(Container, connection);

            ChangeTracker.BeginTransaction();

            Vector2D point = ViewModel.ToModel(data.Position);
            connectionInitializer.InitPosition(GetPointInternal(), point);

            DrawingTreeUtilities.InsertElement(ViewModel.GetRootElement(), connection);

            // Auto connection mode by default
            if((Element as INode) != null && !data.ShiftPressed)
            {
                // Auto connect to node
                ConnectionHelper.Connect((Element as INode).FigurePort, connection.StartPort);
            }
            else
            {
                 ConnectionHelper.Connect(new ConnectionPoint(Port, PortParameter), new ConnectionPoint(connection.StartPort, null));
            }

            ViewModel.StartContentManipulation(new object[] { connection });

            ChangeTracker.BeginOperation();
        }

        protected override void OnProceedOperation(MouseData data)
        {
            Vector2D point = ViewModel.ToModel(data.Position);
            connectionInitializer.InitPosition(GetPointInternal(), point);

            manager.TryConnect(connection.EndPort, point, null);
        }

        protected override void OnEndOperation(MouseData data)
        {
            // A long drag keeps the end wherever TryConnect put it; a neighbour is created only
            // when no connector ended up on the end port.
            if ((StartPoint - data.Position).Length > MinimalCreateDistance)
            {
                Vector2D point = ViewModel.ToModel(data.Position);
                manager.TryConnect(connection.EndPort, point, null);

                if (ConnectionHelper.GetConnector(connection.EndPort) == null)
                {
                    CreateNeighbor(point, data.ShiftPressed);
                }
            }
            else
            {
                CreateNeighbor(null, data.ShiftPressed);
            }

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

        /// <summary>
        /// Clones Element through SerializationService, moves the clone, connects the connection's
        /// end port to it and inserts it into the root. A null position uses the default placement
        /// below the anchor; otherwise the clone is centred on the given point.
        /// </summary>
        protected virtual void CreateNeighbor(Vector2D? position, bool specificPoint)
        {
            SerializationService service = Container.Resolve<SerializationService>();

            IDrawingElement neighbor = service.CreateClone<IDrawingElement>(Element);
            ITransformer t = Container.Resolve<ITransformer>(neighbor);
            LogicalBounds bounds = t.GetLogicalBounds();

            Vector2D v = bounds.Size;

            double angle = Math.PI / 2;

            Vector2D offset = Vector2D.Empty;

            if(!position.HasValue)
            {
                // With angle π/2 the placement point is 40 units straight down (+Y) from the
                // anchor.
                position = GetPointInternal() + Vector2D.FromPolar(NeighborDistanceFromElement, angle);

                Vector2D outsideMove = (GetPointInternal() - bounds.GetCenter()).GetProjection(angle + Math.PI / 2);

                // Shifts the clone down by its own height plus the 40-unit gap and sideways by
                // twice the anchor's sideways offset from the centre. Example: for 100×60 bounds
                // centred at (50, 30) with the anchor at (50, 60), the sideways offset is (0, 0)
                // and the shift is (0, 60) + (0, 40) = (0, 100). That puts the clone's top 40
                // below the anchor.
                offset = v.MultiplyComponents(Vector2D.FromPolar(1, angle)) + (position.Value - GetPointInternal()) + outsideMove * 2;
            }
            else
            {
                offset = position.Value - bounds.GetCenter();
            }

            t.Move(offset);

            INode node = neighbor as INode;
            // specificPoint comes from Shift, so with Shift, or with a neighbour that is not an
            // INode, the end attaches to the clone's port with the same Id at the parameter for
            // position.
            if (node != null && !specificPoint)
            {
                ConnectionHelper.Connect(node.FigurePort, connection.EndPort);
            }
            else
            {
                IConnectable connectable = neighbor as IConnectable;
                if(connectable != null)
                {
                    ConnectionPort port = connectable.GetPort(Port.Id);
                    ConnectionParameter parameter = port.GetParameter(position.Value);
                    ConnectionHelper.Connect(new ConnectionPoint(port, parameter), new ConnectionPoint(connection.EndPort, null));
                }
            }

            // The clone is inserted only after it is placed and connected, all inside the open
            // transaction.
            DrawingTreeUtilities.InsertElement(ViewModel.GetRootElement(), neighbor);
        }

        public override void DrawOverlay(IDrawingContext context)
        {
            if (manager != null)
            {
                manager.DrawOverlay(context, ViewModel.ToModel(CurrentPoint), null);
            }
        }
    }
}
