/*
 * Drag handle for an element's point that can be attached to or detached from other ports. The
 * point is read and written through the getPoint and setPoint delegates. Pressing detaches the
 * port from its master. Dragging moves the snapped point and tries to connect at the pointer.
 * After each connect attempt, ConnectPointSnap re-snaps an attachment to a line in the line's own
 * frame. The gesture runs in one transaction, and a locked element keeps both its point and its
 * connection.
 */
using System.Windows;
using Belrelio.Drawing.CodeFirst;
using Belrelio.Drawing.Connections;
using System;
using Belrelio.Containers.Standard;

namespace Belrelio.Drawing.Connections {
    public class ConnectPointAdorner : ConnectAdornerBase {
        #region Constructors
        /// <summary>
        /// getOppositePoint is optional. Without it, snapping on a line uses the attached point
        /// itself as the reference.
        /// </summary>
        public ConnectPointAdorner(IContainer container, IDrawingElement element, ConnectionPort port, Func<Vector2D> getPoint, Action<Vector2D> setPoint, Func<Vector2D> getOppositePoint = null)
            : base(container, element, port) {
            this.getPoint = getPoint;
            this.setPoint = setPoint;
            this.getOppositePoint = getOppositePoint;
        }
        #endregion

        #region Private
        private readonly Func<Vector2D> getPoint;
        private readonly Action<Vector2D> setPoint;
        private readonly Func<Vector2D> getOppositePoint;
        #endregion
        #region MouseDragBase overrides
        private bool pressed;
        private ConnectTargetsManager manager;
        IConnection link;
        ILineElement lineElement;
        public override void MouseDown(MouseData data) {
            base.MouseDown(data);
            pressed = true;
            link = Element as IConnection;
            lineElement = Element as ILineElement;
            manager = new ConnectTargetsManager(Container, Element);
            ChangeTracker.BeginTransaction();
            // A locked element keeps its existing connection.
            if(!Element.IsLocked)
                ConnectionHelper.DisconnectFromMaster(Port);
            ChangeTracker.BeginOperation();
        }
        public override void MouseMove(MouseData data) {
            if(pressed && !Element.IsLocked) {
                Vector2D position = View.ToModel(data.Position);
                // The element's point follows the snapped position, but the connect attempt uses
                // the raw pointer position.
                Vector2D snappedPoint = SnapService.SnapPoint(position);
                setPoint(snappedPoint);
                manager.UpdateAdorners(data.Position);
                manager.TryConnect(Port, position);
                // Runs after TryConnect, so a line attachment made just now is re-snapped at once.
                ConnectPointSnap();
            }
        }
        public override void MouseUp(MouseData data) {
            base.MouseUp(data);
            if(pressed) {
                pressed = false;
                if(!Element.IsLocked) {
                    Vector2D position = View.ToModel(data.Position);
                    manager.TryConnect(Port, position);
                    ConnectPointSnap();
                }
                ChangeTracker.EndOperation();
                ChangeTracker.CommitTransaction();
                manager.RemoveConnectAdorners();
            }
        }
        #endregion
        #region ConnectAdornerBase overrides
        protected override Vector2D GetPointInternal() {
            return getPoint();
        }
        #endregion
        #region PointAdornerBase overrides
        public override Style GetControlStyle() {
            return AdornerStyles.Resize2D;
        }
        #endregion
        #region Private
        /// <summary>
        /// Moves a single attachment of this element to a LinePort onto a snap position measured in
        /// a frame aligned with the line, then reconnects at the new parameter. Nothing happens
        /// unless the port has exactly one connector, this element owns the slave side, and the
        /// master is a LinePort.
        /// </summary>
        void ConnectPointSnap() {
            var connectorList = ConnectionHelper.GetConnectorList(Port);
            if(connectorList.Count == 1) {
                Connector connector = connectorList[0];
                if(connector.SlavePort.Owner == Element && connector.MasterPort is LinePort) {
                    LinePort linePort = connector.MasterPort as LinePort;
                    ConnectionParameter parameter = connector.MasterPortParameter;
                    Vector2D pointBeforeSnap = linePort.GetPoint(parameter);
                    Vector2D start = linePort.StartPoint;
                    Vector2D end = linePort.EndPoint;
                    Vector2D opposite = getOppositePoint != null ? getOppositePoint() : pointBeforeSnap;
                    Vector2D lineLength = start - end;
                    // A line no longer than 1e-9 has no direction from which to build a frame.
                    if(lineLength.Length <= 1e-9)
                        return;
                    // Projection of the reference point onto the line through start and end.
                    Vector2D linePoint = opposite.GetProjection(start, end);
                    Vector2D oppositeIP = opposite - linePoint;
                    AffineTransform transform;
                    if(oppositeIP.Length > 1e-9) {
                        Vector2D direction = (end - start).GetNormalized();
                        Vector2D fromStart = linePoint - start;
                        // Along-line offsets from linePoint become x, so linePoint is the origin
                        // and the reference point lies on +y. Example: start (0,0), end (10,0) and
                        // opposite (3,4) give linePoint (3,0), and the pairs start→(-3,0),
                        // end→(7,0), opposite→(0,4).
                        Vector2D oldStart = new Vector2D(-Vector2D.DotProduct(fromStart, direction), 0.0);
                        Vector2D fromEnd = linePoint - end;
                        Vector2D oldEnd = new Vector2D(-Vector2D.DotProduct(fromEnd, direction), 0.0);
                        Vector2D oldOpposite = new Vector2D(0.0, (opposite - linePoint).Length);
                        transform = AffineTransform.CreateByPoints(start, end, opposite, oldStart, oldEnd, oldOpposite);
                    } else {
                        // When the reference lies on the line, the frame puts start at the origin,
                        // end at (length,0), and a third point off the line built the same way in
                        // both spaces.
                        Vector2D oldStart = Vector2D.Empty;
                        Vector2D oldEnd = new Vector2D((end - start).Length, 0.0);
                        Vector2D normalPoint = start + (end - start).Rotate(Math.PI / 2).GetReScaleVector(1.0);
                        Vector2D oldNormalPoint = oldStart + (oldEnd - oldStart).Rotate(Math.PI / 2).GetReScaleVector(1.0);
                        transform = AffineTransform.CreateByPoints(start, end, normalPoint, oldStart, oldEnd, oldNormalPoint);
                    }
                    // The point is snapped after the transform is applied, then mapped back
                    // through the inverse, so grid steps count along and across the line rather
                    // than along the page axes.
                    Vector2D pointAfterReverseTransform = transform.Apply(pointBeforeSnap);
                    Vector2D pointAfterReverseTransformSnapped = SnapService.SnapPoint(pointAfterReverseTransform);
                    Vector2D pointBeforeTransfprmSnapped = transform.Inverse().Apply(pointAfterReverseTransformSnapped);
                    // The portion along the line is clamped to 0..1 so the attachment stays within
                    // the segment.
                    ConnectionParameter newParameter = new LinePortParameter(MathUtilities.Clamp(((linePort.GetParameter(pointBeforeTransfprmSnapped) as LinePortParameter).Portion), 0.0, 1.0));

                    // The old connector is replaced rather than edited: disconnect first, then
                    // connect at the new parameter.
                    ConnectionHelper.Disconnect(connector);
                    ConnectionHelper.Connect(new ConnectionPoint(linePort, newParameter), new ConnectionPoint(Port, null));
                }
            }
        }

        #endregion
    }
}
