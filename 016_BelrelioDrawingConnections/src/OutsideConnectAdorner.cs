/*
 * Offers a handle, placed by OutsideAdorner with the vector (0,1), from which the user drags out a
 * new connection. MouseDown creates the connection through IAutoConnectable, attaches its start,
 * and opens a change transaction and a content manipulation. MouseMove follows the cursor and
 * tries targets through a ConnectTargetsManager. MouseUp either keeps that connection or places a
 * cloned neighbour, then closes everything in reverse order.
 */
namespace Belrelio.Drawing.Connections
{
    using System;

    /// <summary>
    /// Represents an Adorner that allows to create new <see cref="IConnection"/>.
    /// </summary>
    public class OutsideConnectAdorner : OutsideAdorner
    {
        /// <summary>
        /// Compared with the press position in view units; a drag of at most 10 counts as a click.
        /// </summary>
        private const int MinimalCreateDistance = 10;

        /// <summary>
        /// Distance for a connected neighbor from element
        /// </summary>
        public const int NeighborDistanceFromElement = 40;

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
        public OutsideConnectAdorner(IContainer container, IDrawingElement element, ConnectionPort port)
            : base(container, element, new Vector2D(0, 1))
        {
            Port = port;
        }

        /// <summary>
        /// Represents the port which initiates a new connection.
        /// </summary>
        public ConnectionPort Port { get; private set; }
        public ConnectionParameter PortParameter { get; private set; }

        protected virtual Vector2D GetPointInternal()
        {
            return Port.GetPoint(PortParameter);
        }

        public override void MouseDown(MouseData data)
        {
            base.MouseDown(data);

            // IsPressed gates MouseMove and MouseUp, so the fields set below are used only within
            // one press.
            IsPressed = true;
            startPosition = data.Position;
            // The content manipulation starts before the transaction and ends in MouseUp after the
            // commit.
            View.DrawingView.StartContentManipulation();

            connection = Container.Resolve<IAutoConnectable>(Element).CreateConnection();
            connectionInitializer = Container.Resolve<IInitializer>(connection);

            manager = new ConnectTargetsManager(Container, connection);
            ChangeTracker.BeginTransaction();

            var p = View.ToModel(data.Position);
            connectionInitializer.InitPosition(GetPointInternal(), p);

            View.GetRootElement().Elements.Add(connection);

            INode node = Element as INode;
            // Without Shift a node attaches by its FigurePort; otherwise the start attaches to
            // Port with PortParameter.
            if (node != null && !data.ShiftPressed)
                ConnectionHelper.Connect(node.FigurePort, connection.StartPort);
            else
                ConnectionHelper.Connect(new ConnectionPoint(Port, PortParameter), new ConnectionPoint(connection.StartPort, null));

            ChangeTracker.BeginOperation();
        }

        public override void MouseMove(MouseData data)
        {
            if (IsPressed)
            {
                var p = View.ToModel(data.Position);
                connectionInitializer.InitPosition(GetPointInternal(), p);

                manager.UpdateAdorners(data.Position);
                // TryConnect disconnects the end first, so leaving a target also drops a
                // connection made earlier in the drag.
                manager.TryConnect(connection.EndPort, p);
            }
        }

        public override void MouseUp(MouseData data)
        {
            if (IsPressed)
            {
                IsPressed = false;
                if ((startPosition - data.Position).Length > MinimalCreateDistance)
                {
                    var p = View.ToModel(data.Position);
                    manager.TryConnect(connection.EndPort, p);

                    // A drag that ended on no target gets a cloned neighbour at the drop point.
                    if (ConnectionHelper.GetConnector(connection.EndPort) == null)
                        CreateNeighbor(p, data.ShiftPressed);
                }
                else
                    CreateNeighbor(null, data.ShiftPressed);

                ChangeTracker.EndOperation();
                ChangeTracker.CommitTransaction();
                manager.RemoveConnectAdorners();
                View.DrawingView.EndContentManipulation();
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
            // The direction is fixed at a quarter turn, unlike the port-based connect adorner,
            // which follows the port's direction.
            double angle = Math.PI / 2;
            var move = Vector2D.Empty;

            // On a click, the clone is pushed along that direction by the component of its size
            // along that direction, plus the 40-unit gap, plus twice dir, which is derived from
            // the port point relative to the clone's centre.
            if (!position.HasValue)
            {
                position = GetPointInternal() + Vector2D.FromPolar(NeighborDistanceFromElement, angle);
                var dir = (GetPointInternal() - bounds.GetCenter()).GetProjection(angle + Math.PI / 2);
                move = size.MultiplyComponents(Vector2D.FromPolar(1, angle)) + (position.Value - GetPointInternal()) + dir * 2.0;
            }
            else
            {
                // After a drag the clone is centred on the drop point: a centre of (100,100) and a
                // drop at (250,180) give a move of (150,80).
                move = position.Value - bounds.GetCenter();
            }

            transformer.Move(move);

            // Connect it
            INode figureElement = newElement as INode;
            if (figureElement != null && !specificPoint)
                ConnectionHelper.Connect(figureElement.FigurePort, connection.EndPort);
            else
            {
                var connectable = newElement as IConnectable;
                if (connectable != null)
                {
                    // The clone's port is found by this adorner's port Id and attached at its
                    // parameter for the target position.
                    ConnectionPort port = connectable.GetPort(Port.Id);
                    ConnectionParameter portParameter = port.GetParameter(position.Value);

                    ConnectionHelper.Connect(new ConnectionPoint(port, portParameter), new ConnectionPoint(connection.EndPort, null));
                }
            }

            View.GetRootElement().Elements.Add(newElement);
        }

        public override string GetStyle()
        {
            return "Connect";
        }

        public override string ToolTip
        {
            // The text is read from localization under Design/ConnectTooltip, with the English
            // text passed as the third argument.
            get { return LocalizationService.Current.GetString("Design", "ConnectTooltip", "Drag to connect to other figure\nClick to create new connected figure\nHold Shift: Connect specific point"); }
        }
    }
}
