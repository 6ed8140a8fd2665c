/*
 * Draws a draggable handle for one end of a line-like element, moves that end and optionally
 * reconnects it to a target under the cursor. Callers supply delegates that read and write the end
 * point, and optionally the opposite end, a port filter and an extra overlay. A drag opens a
 * ChangeTracker transaction and detaches the port from its master. While moving, it snaps the
 * point, asks ConnectTargetsManager to connect and, if the port ends up on a line port, re-snaps
 * the attachment in that line's own frame. End commits and cancel rolls back, and each clears the
 * manager.
 */
using Belrelio;
using System;
using System.Collections.Generic;

namespace Belrelio.Drawing.Connections
{
    public class ConnectPointAdorner : PointAdornerBase
    {
        /// <summary>
        /// Optional filter passed to ConnectTargetsManager; null is passed through as is.
        /// </summary>
        private readonly Predicate<ConnectionPort> validPort;

        private readonly Func<Vector2D> getPoint;

        private readonly Action<Vector2D> setPoint;

        /// <summary>
        /// Optional source of the element's other end; ConnectPointSnap uses it to build the frame
        /// it snaps in.
        /// </summary>
        private readonly Func<Vector2D> getOppositePoint;

        private Action<IDrawingContext> customOverlay;

        private ConnectTargetsManager manager;

        private IConnection link;

        private ILineElement lineElement;

        /// <summary>
        /// True when Shift was not held at drag start; only then is a manager created and
        /// connecting tried.
        /// </summary>
        private bool connectMode;

        public ConnectPointAdorner(IContainer container, IDrawingElement element, ConnectionPort port, 
            Func<Vector2D> getPoint, Action<Vector2D> setPoint, Func<Vector2D> getOppositePoint = null,
            Predicate<ConnectionPort> validPort = null, Action<IDrawingContext> customOverlay = null) :
            base(container, element)
        {
            Port = port;
            this.getPoint = getPoint;
            this.setPoint = setPoint;
            this.getOppositePoint = getOppositePoint;
            this.validPort = validPort;
            this.customOverlay = customOverlay;
        }

        public ConnectionPort Port { get; private set; }

        public ConnectionParameter PortParameter { get; private set; }

        protected override Color GetColor()
        {
            return Color.FromArgb(0xff, 0x39, 0x7d, 0xd4);
        }

        protected override double GetRadius()
        {
            return 15;
        }

        /// <summary>
        /// Reads the position through getPoint, and the setter is empty: the end is written only
        /// through setPoint during a drag.
        /// </summary>
        public override Vector2D Point
        {
            get => getPoint();
            set { }
        }

        protected override void OnStartOperation(MouseData data)
        {
            ViewModel.StartContentManipulation(null);

            link = Element as IConnection;
            lineElement = Element as ILineElement;

            // Shift is read once at the start, so pressing or releasing it mid-drag does not
            // switch modes.
            connectMode = !data.ShiftPressed;

            if (connectMode)
            {
                manager = new ConnectTargetsManager(Container, Element);
            }

            ChangeTracker.BeginTransaction();

            // A locked element keeps its connection, and the proceed and end steps then neither
            // move nor connect it.
            if (!Element.IsLocked)
            {
                ConnectionHelper.DisconnectFromMaster(Port);
            }

            ChangeTracker.BeginOperation();
        }

        protected override void OnProceedOperation(MouseData data)
        {
            if(!Element.IsLocked)
            {
                Vector2D point = ViewModel.ToModel(data.Position);
                Vector2D snapPoint = SnapService.SnapPoint(point);
                // The end is placed at the snapped point, but TryConnect below is given the
                // unsnapped cursor point.
                setPoint(snapPoint);

                if (connectMode)
                {
                    manager.TryConnect(Port, point, validPort);

                    ConnectPointSnap();
                }
            }
        }

        protected override void OnEndOperation(MouseData data)
        {
            Vector2D point = ViewModel.ToModel(data.Position);

            if (connectMode && !Element.IsLocked)
            {
                manager.TryConnect(Port, point, validPort);

                ConnectPointSnap();
            }

            ChangeTracker.EndOperation();
            ChangeTracker.CommitTransaction();
            ViewModel.EndContentManipulation();

            // Clearing the manager stops DrawOverlay from drawing target highlights once the drag
            // is over.
            manager = null;
        }

        protected override void OnCancelOperation(MouseData data)
        {
            ChangeTracker.EndOperation();
            ChangeTracker.RollbackTransaction();
            ViewModel.EndContentManipulation();

            manager = null;
        }

        public override void DrawOverlay(IDrawingContext context)
        {
            // The manager check covers the gap before the first drag and after it ends; the
            // connectMode check covers Shift drags, where no manager was made.
            if(manager != null && connectMode)
            {
                manager.DrawOverlay(context, ViewModel.ToModel(CurrentPoint), validPort);
            }

            customOverlay?.Invoke(context);
        }

        /// <summary>
        /// Re-snaps where this end sits along a line port, in a frame aligned with that line, so
        /// snapping works along the line rather than on the page grid. It changes something only
        /// when the port has exactly one connector, this element is its slave and the master is a
        /// LinePort. The connector is then replaced by one with the new parameter.
        /// </summary>
        private void ConnectPointSnap()
        {
            List<Connector> connectorList = ConnectionHelper.GetConnectorList(Port);

            if (connectorList.Count == 1)
            {
                Connector connector = connectorList[0];

                if (connector.SlavePort.Owner == Element && connector.MasterPort is LinePort)
                {
                    LinePort linePort = connector.MasterPort as LinePort;

                    ConnectionParameter parameter = connector.MasterPortParameter;
                    Vector2D point = linePort.GetPoint(parameter);

                    Vector2D p1 = linePort.StartPoint;
                    Vector2D p2 = linePort.EndPoint;

                    // Without getOppositePoint, the attached point itself becomes mirrorPoint, and
                    // the frame is built without an off-line third point.
                    Vector2D mirrorPoint = getOppositePoint != null ? getOppositePoint() : point;

                    Vector2D vector = p1 - p2;

                    // A line shorter than 1E-9 has no direction to build a frame from, so the
                    // attachment is left untouched.
                    if(vector.Length > 1E-9)
                    {
                        Vector2D projection = mirrorPoint.GetProjection(p1, p2);

                        vector = mirrorPoint - projection;

                        AffineTransform transform;

                        // The opposite point lies off the line. The frame maps p1 and p2 onto the
                        // x-axis at their signed distances from the foot of the perpendicular,
                        // and the opposite point onto the y-axis at its distance from the foot.
                        if (vector.Length > 1E-9)
                        {
                            vector = (p2 - p1).GetNormalized();
                            Vector2D pr1 = new Vector2D(Vector2D.DotProduct(p1 - projection, vector), 0);
                            Vector2D pr2 = new Vector2D(Vector2D.DotProduct(p2 - projection, vector), 0);

                            vector = mirrorPoint - projection;
                            Vector2D pr3 = new Vector2D(0, vector.Length);

                            // Perform transformation to find relative point
                            transform = AffineTransform.CreateByPoints(p1, p2, mirrorPoint, pr1, pr2, pr3);
                        }
                        else
                        {
                            // mirrorPoint lies on the line, so the frame is fixed by the line
                            // alone: p1 goes to the origin and p2 to (|p2 - p1|, 0). The point
                            // reached from p1 along the line direction turned by 90° and passed
                            // through GetReScaleVector(1) goes to the matching rotated point
                            // reached from the origin.
                            Vector2D origin = Vector2D.Empty;

                            vector = p2 - p1;

                            Vector2D canonP2 = new Vector2D(vector.Length, 0);

                            Vector2D canonP1 = p1;

                            vector = (p2 - p1);
                            vector = vector.Rotate(Math.PI / 2);

                            Vector2D canonP3 = canonP1 + vector.GetReScaleVector(1);

                            Vector2D toCononOrigin = Vector2D.Empty;

                            vector = (canonP2 - origin);
                            vector = vector.Rotate(Math.PI / 2);

                            Vector2D toCanonP3 = toCononOrigin + vector.GetReScaleVector(1);

                            transform = AffineTransform.CreateByPoints(p1, p2, canonP3, origin, canonP2, toCanonP3);
                        }

                        // Goes into the line frame, snaps there and comes back, so the snap grid
                        // runs along the line instead of the page axes.
                        point = transform.Apply(point);
                        point = SnapService.SnapPoint(point);
                        point = transform.Inverse().Apply(point);                        

                        // The portion along the line is clamped to [0, 1], so a snap past either
                        // end lands on that end; for example 1.2 becomes 1.
                        parameter = new LinePortParameter(MathUtilities.Clamp((linePort.GetParameter(point) as LinePortParameter).Portion, 0, 1));
                        
                        // The old connector is removed before the new one is made, so the port is
                        // not attached twice.
                        ConnectionHelper.Disconnect(connector);
                        ConnectionHelper.Connect(new ConnectionPoint(linePort, parameter), new ConnectionPoint(Port, null));
                    }
                }
            }
        }
    }
}
