/*
 * Lets the user pull a new connection out of one port of a shape. MouseDown asks the element's
 * IAutoConnectable for a fresh connection, adds it to the root element, attaches its start and
 * opens a change transaction. MouseMove stretches the end to the cursor and lets a
 * ConnectTargetsManager highlight and connect to nearby incoming ports. MouseUp keeps a connection
 * that was made, or else clones the shape as a neighbour at the loose end, and then closes the
 * transaction.
 */
namespace Belrelio.Drawing.Connections
{
    using System;

    /// <summary>
    /// Represents the Adorner to create new <see cref="IConnection"/>
    /// </summary>
    public class ConnectAdorner : ConnectAdornerBase
    {
        /// <summary>
        /// Threshold in view units between the press and release positions; at or below it the
        /// gesture counts as a click. Example: press at (100,100) and release at (106,108) give a
        /// length of 10, which is not greater, so a neighbour is placed at the default spot.
        /// </summary>
        private const int MinimalCreateDistance = 10;

        /// <summary>
        /// Distance for a connected neighbor from element
        /// </summary>
        public const int NeighborDistanceFromElement = 40;

        /// <summary>
        /// Set only by MouseDown; MouseMove and MouseUp ignore events unless it is true, so the
        /// fields below are valid only while it holds.
        /// </summary>
        private bool pressed;
        private IConnection connection;
        private IInitializer connectionInitializer;
        private ConnectTargetsManager manager;
        private Vector2D startPosition;

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="container"></param>
        /// <param name="element"></param>
        /// <param name="port"></param>
        public ConnectAdorner(IContainer container, IDrawingElement element, ConnectionPort port)
            : base(container, element, port)
        {
        }

        /// <summary>
        /// Creates a new instance, incorporating a valid port parameter.
        /// </summary>
        /// <param name="container"></param>
        /// <param name="element"></param>
        /// <param name="port"></param>
        /// <param name="portParameter"></param>
        public ConnectAdorner(IContainer container, IDrawingElement element, ConnectionPort port, ConnectionParameter portParameter)
            : base(container, element, port, portParameter)
        {
        }

        public override void MouseDown(MouseData data)
        {
            base.MouseDown(data);

            pressed = true;
            startPosition = data.Position;

            connection = Container.Resolve<IAutoConnectable>(Element).CreateConnection();
            connectionInitializer = Container.Resolve<IInitializer>(connection);

            manager = new ConnectTargetsManager(Container, connection);
            // The transaction is opened before the connection is added and attached, so those
            // edits and everything up to CommitTransaction in MouseUp belong to it.
            ChangeTracker.BeginTransaction();

            var p = View.ToModel(data.Position);
            connectionInitializer.InitPosition(GetPointInternal(), p);

            View.GetRootElement().Elements.Add(connection);

            INode node = Element as INode;
            // Without Shift a node attaches by its FigurePort; with Shift, or for an element that
            // is not a node, the start attaches to this adorner's own port and parameter.
            if (node!=null && !data.ShiftPressed)
                ConnectionHelper.Connect(node.FigurePort, connection.StartPort);
            else
                ConnectionHelper.Connect(new ConnectionPoint(Port, PortParameter), new ConnectionPoint(connection.StartPort, null));

            ChangeTracker.BeginOperation();
        }

        public override void MouseMove(MouseData data)
        {
            if (pressed)
            {
                var p = View.ToModel(data.Position);
                connectionInitializer.InitPosition(GetPointInternal(), p);

                manager.UpdateAdorners(data.Position);
                manager.TryConnect(connection.EndPort, p);
            }
        }

        public override void MouseUp(MouseData data)
        {
            base.MouseUp(data);

            if (pressed)
            {
                pressed = false;

                if ((startPosition - data.Position).Length > MinimalCreateDistance)
                {
                    var p = View.ToModel(data.Position);
                    manager.TryConnect(connection.EndPort, p);

                    // When the drag ended away from any incoming port, the loose end gets a new
                    // cloned shape at the drop point.
                    if (ConnectionHelper.GetConnector(connection.EndPort) == null)
                       CreateNeighbor(p, data.ShiftPressed);
                }
                else
                    CreateNeighbor(null, data.ShiftPressed);

                ChangeTracker.EndOperation();
                ChangeTracker.CommitTransaction();
                manager.RemoveConnectAdorners();
            }
        }

        /// <summary>
        /// Creates a shape a connects it to our new connection
        /// </summary>
        /// <param name="position"></param>
        /// <param name="specificPoint"></param>
        protected virtual void CreateNeighbor(Vector2D? position, bool specificPoint)
        {
            // Create a copy
            var newElement = Container.Resolve<SerializationService>().CreateClone<IDrawingElement>(Element);
            var transformer = Container.Resolve<ITransformer>(newElement);

            // Move it so it does not overlaps the original
            LogicalBounds bounds = transformer.GetLogicalBounds();
            Vector2D size = bounds.Size;
            double angle = GeometryUtilities.ConvertToRadians(GetAngleInternal());

            if (!position.HasValue)
                position = GetPointInternal() + Vector2D.FromPolar(NeighborDistanceFromElement, angle);

            // dir is derived from the port point relative to the clone's centre, through
            // GetProjection at a quarter turn past the port angle.
            var dir = (GetPointInternal() - bounds.GetCenter()).GetProjection(angle + Math.PI / 2);
            // Example: angle 0, port point (100,50) and no position give a position of (140,50);
            // with a clone size of (60,30) the first term is (60,0) and the second (40,0), so the
            // offset is (100,0) plus twice dir.
            var offset = size.MultiplyComponents(Vector2D.FromPolar(1, angle)) + (position.Value - GetPointInternal()) + dir * 2.0;
            transformer.Move(offset);

            // Connect it
            INode figureElement = newElement as INode;
            if (figureElement != null && !specificPoint)
                ConnectionHelper.Connect(figureElement.FigurePort, connection.EndPort);
            else
            {
                var connectable = newElement as IConnectable;
                if (connectable != null)
                {
                    // The clone's port is looked up by this adorner's port Id, and its parameter
                    // is taken at the target position.
                    ConnectionPort port = connectable.GetPort(Port.Id);
                    ConnectionParameter portParameter = port.GetParameter(position.Value);

                    ConnectionHelper.Connect(new ConnectionPoint(port, portParameter), new ConnectionPoint(connection.EndPort, null));
                }
            }

            View.GetRootElement().Elements.Add(newElement);
        }

        public override string ToolTip
        {
            get { return "Drag to connect to other figure\nClick to create new connected figure\nHold Shift: Connect specific point"; }
        }
    }
}
