/*
 * Drag handle on a port that creates a new connection from that port. Mouse down builds the
 * connection, attaches its start and opens a transaction. Each move drags the free end and tries
 * to connect it to a target. Mouse up either connects the end or clones the element as a neighbour
 * and connects to the clone, then commits. The ConnectTargetsManager created on press shows target
 * markers until release.
 */
using System.Windows;
using Belrelio.Drawing.CodeFirst;
using Belrelio.Drawing.Connections;

namespace Belrelio.Drawing.Connections {
    public class ConnectAdorner : ConnectAdornerBase {
        /// <summary>
        /// Distance in view units between the press and release points that separates a drag from a
        /// click.
        /// </summary>
        private const int MinimalCreateDistance = 10;
        /// <summary>
        /// Model-space distance from the port point at which a neighbour is placed after a click.
        /// </summary>
        public const int NeighborDistanceFromElement = 40;

        private bool pressed;
        private IConnection connection;
        private IInitializer connectionInitializer;
        private ConnectTargetsManager manager;
        private Vector2D startPosition;

        #region Constructors
        public ConnectAdorner(IContainer container, IDrawingElement element, ConnectionPort port)
            : base(container, element, port) {
        }
        public ConnectAdorner(IContainer container, IDrawingElement element, ConnectionPort port, ConnectionParameter portParameter)
            : base(container, element, port, portParameter) {
        }
        #endregion

        #region MouseDragBase overrides
        public override void MouseDown(MouseData data) {
            base.MouseDown(data);
            pressed = true;
            startPosition = data.Position;
            // The connection type comes from the IAutoConnectable resolved for the element, and
            // its initializer lays out the connection's ends.
            connection = Container.Resolve<IAutoConnectable>(Element).CreateConnection();
            connectionInitializer = Container.Resolve<IInitializer>(connection);
            manager = new ConnectTargetsManager(Container, connection);
            ChangeTracker.BeginTransaction();
            Vector2D point = View.ToModel(data.Position);
            // Stretches the connection from the port point to the pointer, both in model space.
            connectionInitializer.InitPosition(GetPointInternal(), point);
            View.GetRootElement().Elements.Add(connection);
            INode node = Element as INode;
            // Without Shift, a node connects through its whole-figure port. With Shift, or for an
            // element that is not a node, the start attaches to this exact port and parameter.
            if(node != null && !data.ShiftPressed) {
                ConnectionHelper.Connect(node.FigurePort, connection.StartPort);
            } else {
                ConnectionHelper.Connect(new ConnectionPoint(Port, PortParameter), new ConnectionPoint(connection.StartPort, null));
            }
            ChangeTracker.BeginOperation();
        }
        public override void MouseMove(MouseData data) {
            if(pressed) {
                Vector2D point = View.ToModel(data.Position);
                connectionInitializer.InitPosition(GetPointInternal(), point);
                // Markers update with the view-space pointer, while the connect attempt uses the
                // model point.
                manager.UpdateAdorners(data.Position);
                manager.TryConnect(connection.EndPort,point);
            }
        }
        public override void MouseUp(MouseData data) {
            base.MouseUp(data);
            if(pressed) {
                pressed = false;
                // Both positions are view coordinates. Example: a press at (100,100) and release
                // at (105,104) are about 6.4 apart, which is not above 10, so the gesture counts
                // as a click.
                if((startPosition-data.Position).Length > MinimalCreateDistance) {
                    Vector2D modelPoint =  View.ToModel(data.Position);
                    manager.TryConnect(connection.EndPort,modelPoint);
                    // A drag that ends over no target still yields a figure: a neighbour is
                    // created at the drop point.
                    if(ConnectionHelper.GetConnector(connection.EndPort) == null) {
                        CreateNeighbor(modelPoint,data.ShiftPressed);
                    }
                } else {
                    CreateNeighbor(null,data.ShiftPressed);
                }
                // Closing mirrors MouseDown in reverse: the operation ends first, then the
                // transaction is committed.
                ChangeTracker.EndOperation();
                ChangeTracker.CommitTransaction();
                manager.RemoveConnectAdorners();
            }
        }
        #endregion

        #region Protected
        /// <summary>
        /// Clones the element, moves the clone past the port along the port's direction, connects
        /// it to the connection's end and adds it to the root element. A null position means the
        /// default gap is used. specificPoint selects port-level attachment over the figure port.
        /// </summary>
        protected virtual void CreateNeighbor(Vector2D? position, bool specificPoint) {
            SerializationService serializationService = Container.Resolve<SerializationService>();
            IDrawingElement neighbour = serializationService.CreateClone<IDrawingElement>(Element);
            ITransformer transformer = Container.Resolve<ITransformer>(neighbour);
            LogicalBounds bounds = transformer.GetLogicalBounds();
            Vector2D size = bounds.Size;
            // The port direction is taken in degrees and converted to radians for the vector math.
            double angle = GeometryUtilities.ConvertToRadians(GetAngleInternal());
            if(!position.HasValue) {
                position = GetPointInternal() + Vector2D.FromPolar(NeighborDistanceFromElement, angle);
            }
            // Component of the port's offset from the clone's center across the port direction. It
            // is added twice in the move below.
            Vector2D shift = (GetPointInternal() - bounds.GetCenter()).GetProjection(angle + GeometryUtilities.Pi / 2);
            // Example with angle 0, width 50, the port at (150,100) and the center at (125,100):
            // shift is zero, the default position is (190,100), and the move is (50,0)+(40,0) =
            // (90,0), which takes the clone's left edge from 100 to 190.
            Vector2D moveVector = (new Vector2D(size.X, 0.0)).Rotate(angle) + (position.Value - GetPointInternal()) + shift * 2;
            transformer.Move(moveVector);
            INode nodeNew = neighbour as INode;
            if(nodeNew != null && !specificPoint) {
                ConnectionHelper.Connect(nodeNew.FigurePort, connection.EndPort);
            }else {
                IConnectable connectableNew = neighbour as IConnectable;
                if(connectableNew != null) {
                    // The clone's port is looked up by this adorner's port Id, and its parameter
                    // is taken at the target position.
                    ConnectionPort newPort = connectableNew.GetPort(Port.Id);
                    ConnectionParameter newParameter = newPort.GetParameter(position.Value);
                    ConnectionPoint point = new ConnectionPoint(newPort,newParameter);
                    ConnectionHelper.Connect(point, new ConnectionPoint(connection.EndPort, null));
                }
            }
            // A clone that is neither a node nor connectable is still added, but it stays
            // unconnected.
            View.GetRootElement().Elements.Add(neighbour);
        }
        #endregion
        #region PointAdornerBase overrides

        public override string ToolTip {
            get { return LocalizationManager.GetString("Tooltip", "ConnectAdorner", "Drag to connect to other figure\nClick to create new connected figure\nHold Shift: Connect specific point"); }
        }

        public override Style GetControlStyle() {
            return AdornerStyles.Connect;
        }
        #endregion
        #region ElementAdornerBase overrides
        protected override System.Windows.Style GetCursorStyle() {
            return CursorStyles.Connect;
        }
        #endregion
    }
}
