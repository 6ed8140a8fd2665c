/*
 * Lets the user drag one end point of an element and attach it to the ports of other shapes.
 * Delegates passed to the constructor read and write that point and can also read the point at the
 * far end. MouseDown detaches the port and opens a change transaction. MouseMove and MouseUp move
 * the point, look for a target through a ConnectTargetsManager and realign any attachment to a
 * line port, and MouseUp then closes the transaction. While the element is locked nothing moves,
 * yet the transaction is still opened and committed.
 */
using System;

namespace Belrelio.Drawing.Connections
{
    public class ConnectPointAdorner : ConnectAdornerBase
    {
        private readonly Func<Vector2D> getPoint;
        private readonly Action<Vector2D> setPoint;
        private readonly Func<Vector2D> getOppositePoint;

        private ConnectTargetsManager manager;

        private IConnection link;
        private ILineElement lineElement;

        public ConnectPointAdorner(IContainer container, IDrawingElement element, ConnectionPort port, Func<Vector2D> getPoint, Action<Vector2D> setPoint, Func<Vector2D> getOppositePoint = null)
            : base(container, element, port)
        {
            this.getPoint = getPoint;
            this.setPoint = setPoint;
            this.getOppositePoint = getOppositePoint;
        }

        public override void MouseDown(MouseData data)
        {
            base.MouseDown(data);

            IsPressed = true;
            View.DrawingView.StartContentManipulation();

            link = Element as IConnection;
            lineElement = Element as ILineElement;

            manager = new ConnectTargetsManager(Container, Element);
            ChangeTracker.BeginTransaction();

            if (!Element.IsLocked)
                ConnectionHelper.DisconnectFromMaster(Port);
            ChangeTracker.BeginOperation();
        }

        public override void MouseMove(MouseData data)
        {
            if (IsPressed && !Element.IsLocked)
            {
                var effectivePoint = EffectivePoint(data.Position);
                // The visible point is snapped, while TryConnect below receives the unsnapped
                // model point.
                var snappedPoint = SnapService.SnapPoint(effectivePoint);
                setPoint(snappedPoint);

                manager.UpdateAdorners(data.Position);
                manager.TryConnect(Port, effectivePoint);

                // This runs after TryConnect so that a fresh attachment to a line port is
                // realigned at once.
                ConnectPointSnap();
            }
        }

        public override void MouseUp(MouseData data)
        {
            base.MouseUp(data);

            if (IsPressed)
            {
                IsPressed = false;
                if (!Element.IsLocked)
                {
                    Vector2D effectivePoint = EffectivePoint(data.Position);

                    manager.TryConnect(Port, effectivePoint);

                    ConnectPointSnap();
                }

                ChangeTracker.EndOperation();
                ChangeTracker.CommitTransaction();
                manager.RemoveConnectAdorners();

                View.DrawingView.EndContentManipulation();
            }
        }

        /// <summary>
        /// Gets the modelled drawing point of the specified view point, without applying snap services. For snap functionality, use 
        /// the derived property GlobalPoint.
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        private Vector2D EffectivePoint(Vector2D pos)
        {
            return View.ToModel(pos);
        }

        protected override Vector2D GetPointInternal()
        {
            return getPoint();
        }

        /// <summary>
        /// Realigns an attachment on a line port to the snap grid measured along that line. It acts
        /// only when this port has exactly one connector, this element is on its slave side and the
        /// master side is a LinePort. The point is mapped into a frame whose x axis runs along the
        /// line, snapped there, mapped back, clamped and reconnected.
        /// </summary>
        private void ConnectPointSnap()
        {
            var cs = Port.GetConnectorList();
            if (cs.Count == 1)
            {
                var c = cs[0];
                if (c.SlavePort.Owner == Element && c.MasterPort is LinePort)
                {
                    var slavePort = c.MasterPort as LinePort;
                    var masterPortParameter = c.MasterPortParameter;
                    var portPoint = slavePort.GetPoint(masterPortParameter);
                    var p1 = slavePort.StartPoint;
                    var p2 = slavePort.EndPoint;
                    // Without an opposite-point delegate, the current attachment point serves as
                    // the anchor.
                    var p3 = getOppositePoint != null ? getOppositePoint() : portPoint;
                    var len = (p1 - p2).Length;
                    // A line shorter than 1E-9 has no usable direction, so nothing is changed.
                    if (len > 1E-9)
                    {
                        // 1. find point near the line
                        var pt = p3.GetProjection(p1, p2);
                        // 2. get a transformation that allows to transform this point to a virtual grid
                        var len2 = (p3 - pt).Length;
                        AffineTransform t;
                        // The frame's origin is the foot of the anchor on the line, with x running
                        // along the line and the anchor at (0,len2), so lengths keep their scale.
                        // Example: p1 (0,0), p2 (10,0) and p3 (4,3) give pt (4,0), len2 3, p4
                        // (-4,0), p5 (6,0) and p6 (0,3). An attachment at (7.3,0) maps to (3.3,0);
                        // if SnapPoint returns (3,0), it maps back to (7,0), which is portion 0.7.
                        if (len2 > 1E-9)
                        {
                            var u = (p2 - p1).GetNormalized();
                            var p4 = new Vector2D(Vector2D.DotProduct(p1 - pt, u), 0);
                            var p5 = new Vector2D(Vector2D.DotProduct(p2 - pt, u), 0);
                            var p6 = new Vector2D(0, len2);

                            t = AffineTransform.CreateByPoints(p1, p2, p3, p4, p5, p6);
                        }
                        else
                        {
                            // With the anchor on the line the three points would be collinear, so
                            // a unit normal at p1 serves as the third point instead; the frame
                            // then starts at p1 with x along the line.
                            var o = Vector2D.Empty;
                            len = (p2 - p1).Length;
                            var p4 = new Vector2D(len, 0);

                            var p5a = p1;
                            var v = (p2 - p1).Rotate(Math.PI / 2);
                            var p5 = p5a + v.GetReScaleVector(1);
                            var p3a = o;
                            var v2 = (p4 - o).Rotate(Math.PI / 2);
                            var p6 = p3a + v2.GetReScaleVector(1);

                            t = AffineTransform.CreateByPoints(p1, p2, p5, o, p4, p6);
                        }

                        portPoint = t.Apply(portPoint);

                        // 3. snap
                        portPoint = this.SnapService.SnapPoint(portPoint);
                        portPoint = t.Inverse().Apply(portPoint);

                        // The portion is clamped to 0..1 so the snapped point cannot leave the
                        // line's ends, and the old connector is replaced rather than edited.
                        var newPortParameter = new LinePortParameter(MathUtilities.Clamp((slavePort.GetParameter(portPoint) as LinePortParameter).Portion,0,1));
                        ConnectionHelper.Disconnect(c);
                        ConnectionHelper.Connect(new ConnectionPoint(slavePort, newPortParameter), new ConnectionPoint(Port, null));
                    }
                }
            }
        }

        /// <summary>
        /// get Mini-States for different functions.
        /// </summary>
        /// <value>
        /// For the Mini-States see the <see cref="InterfaceStyle"/>.
        /// </value>
        public override string GetStyle()
        {
            return "Resize2D";
        }
    }
}
