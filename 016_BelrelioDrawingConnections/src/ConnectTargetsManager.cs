/*
 * Tracks which connectable shape lies under the cursor during a connect gesture, shows target
 * adorners on its incoming ports with an aim marker at the nearest one, and makes the connection.
 * UpdateAdorners runs on each move: it hit-tests, rebuilds the port adorners when the shape
 * changes and moves the aim marker. TryConnect then binds a given port to the nearest incoming
 * port of that same shape. The callers here invoke RemoveConnectAdorners when a gesture ends to
 * clear everything. Hit tests never offer the source object as a target.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing.Connections
{
    public class ConnectTargetsManager
    {
        /// <summary>
        /// The element being connected; hit tests skip it so that it cannot target itself. It may
        /// be null, as the link tool passes.
        /// </summary>
        private readonly object source;
        /// <summary>
        /// Adorners currently added to the view's highlight group; null when none are shown.
        /// </summary>
        private List<Adorner> adorners;
        /// <summary>
        /// The shape whose ports are offered; GetNearestConnectionPort looks only at this one.
        /// </summary>
        private IConnectable hitElement;
        private Adorner hitAdorner;

        private AimAdorner aimAdorner;

        private const double HitPointRadius = 8;          // a point at which when pressing the mouse button an adorner can be hit

        // must be greater than the distance from a connector to the point where a connect is created because
        // then an existing connector is found before a new one has been created. 
        // A connector distance is normally one pixel. A connect port distance could be even greater.
        private const double NearestPointRadius = 10;

        public ConnectTargetsManager(IContainer container, object source)
        {
            this.Container = container;
            this.View = Container.Resolve<ViewService>().ViewModel;
            this.source = source;
        }

        private IContainer Container { get; set; }
        private DrawingViewModel View { get; set; }

        private void CreateConnectAdorners(IConnectable element)
        {
            // Old adorners and the aim marker are removed first, so a null element simply clears
            // the display.
            RemoveConnectAdorners();
            if (element != null)
            {
                adorners = new List<Adorner>();

                CreateConnectTargetsAdorners(element);
                foreach (var val in adorners)
                    View.HighlightAdornerGroup.Adorners.Add(val);
            }
        }

        /// <summary>
        /// Creates adorners for the passed <see cref="IConnectable"/> shape.
        /// </summary>
        /// <param name="element"></param>
        private void CreateConnectTargetsAdorners(IConnectable element)
        {
            var portAdornerBuilder = new ConnectionPortAdornerBuilder(Container, element);

            foreach (ConnectionPort port in element.GetKnownPorts())
            {
                // Only incoming port types get a target adorner, matching HasCompatiblePorts and
                // GetNearestConnectionPort.
                if (port.PortType == ConnectionPortType.IncomingConnection || port.PortType == ConnectionPortType.IncomingConnection_AutoOrdinal)
                    adorners.Add(portAdornerBuilder.GetAdorner(port));
            }
        }

        public void RemoveConnectAdorners()
        {
            if (adorners != null)
            {
                foreach (var val in adorners)
                    View.HighlightAdornerGroup.Adorners.Remove(val);

                adorners = null;
            }

            RemoveAimPoint();
        }

        public void UpdateAdorners(Vector2D viewPoint, Predicate<ConnectionPort> validPort = null)
        {
            // A missing filter accepts every port.
            if (validPort == null)
                validPort = delegate (ConnectionPort port) { return true; };

            var drawingPoint = View.ToModel(viewPoint);

            // Get visible connectable implementing shape at mouse position. No check is made for point ports, because the precondition is made that the containing shape is unmoveable.
            Rectangle2D hitRectangle = new Rectangle2D(viewPoint - new Vector2D(HitPointRadius, HitPointRadius), new Vector2D(2 * HitPointRadius, 2 * HitPointRadius));
            // The hit rectangle is centred on the cursor in view units: a radius of 8 gives a 16
            // by 16 square, for example from (92,42) to (108,58) for a cursor at (100,50).
            IConnectable overElement = View.HitTestAll(hitRectangle).ToList().
                                        Where(el => (el is IConnectable) && (el != source) && this.HasCompatiblePorts(el)).
                                        Select(el => el as IConnectable).FirstOrDefault();

            // && binds tighter than ||. Adorners are rebuilt when none exist yet, or when the
            // shape under the cursor has changed and is either nothing or has at least one port
            // that passes validPort. A new shape without valid ports leaves the previous one in
            // place.
            if (adorners == null || overElement != hitElement && (overElement == null || overElement.GetKnownPorts().Count(port => validPort(port)) > 0))
            {
                hitElement = overElement;
                this.CreateConnectAdorners(hitElement);
            }

            UpdateAimPoint(drawingPoint, validPort);
        }

        private void UpdateAimPoint(Vector2D drawingPoint, Predicate<ConnectionPort> validPort)
        {
            ConnectionPoint connectionPoint = GetNearestConnectionPoint(drawingPoint, validPort);
            if (connectionPoint != null)
            {
                // The marker is created once and then only moved; RemoveAimPoint discards it.
                if (aimAdorner == null)
                {
                    aimAdorner = new AimAdorner(Container, connectionPoint.Port.Owner);
                    View.HighlightAdornerGroup.Adorners.Add(aimAdorner);
                }

                aimAdorner.AimPoint = connectionPoint.GetPoint();

                Adorner newHitAdorner = FindAdornerControl(connectionPoint.Port);
                UpdateHitAdorner(newHitAdorner);
            }
            else
                RemoveAimPoint();
        }

        private void UpdateHitAdorner(Adorner newHitAdorner)
        {
            // Only the previous and the new adorner are touched, so at most one target stays
            // highlighted.
            if (newHitAdorner != hitAdorner)
            {
                if (hitAdorner != null)
                    hitAdorner.IsHighlighted = false;

                hitAdorner = newHitAdorner;

                if (hitAdorner != null)
                    hitAdorner.IsHighlighted = true;
            }
        }

        private Adorner FindAdornerControl(ConnectionPort port)
        {
            return adorners.FirstOrDefault(adorner => adorner.Tag == port);
        }

        private void RemoveAimPoint()
        {
            if (aimAdorner != null)
            {
                View.HighlightAdornerGroup.Adorners.Remove(aimAdorner);
                aimAdorner = null;
            }

            if (hitAdorner != null)
            {
                hitAdorner.IsHighlighted = false;
                hitAdorner = null;
            }
        }

        private bool HasCompatiblePorts(object el)
        {
            var connectable = el as IConnectable;
            if (connectable != null)
                return connectable.GetKnownPorts().Any(p => p.PortType == ConnectionPortType.IncomingConnection || p.PortType == ConnectionPortType.IncomingConnection_AutoOrdinal);

            return false;
        }

        public ConnectionPort GetNearestConnectionPort(Vector2D point, Predicate<ConnectionPort> validPort = null)
        {
            if (validPort == null)
                validPort = port => true;

            // The hit tolerance is 10 view units converted to model size; only the X component is
            // used.
            double parameter = View.SizeToModel(new Vector2D(NearestPointRadius, NearestPointRadius)).X;

            if (hitElement != null)
            {
                // Ports are scanned in reverse, so when several match, the one listed last wins.
                foreach (ConnectionPort port in hitElement.GetKnownPorts().Reverse())
                {
                    if ((port.PortType == ConnectionPortType.IncomingConnection || port.PortType == ConnectionPortType.IncomingConnection_AutoOrdinal) && port.HitTest(point, parameter) && validPort(port))
                        return port;
                }
            }

            return null;
        }

        public ConnectionPoint GetNearestConnectionPoint(Vector2D point, Predicate<ConnectionPort> validPort = null)
        {
            ConnectionPort port = GetNearestConnectionPort(point, validPort);
            // The parameter is computed from the same model point, so the result also fixes where
            // on the port to attach.
            return port != null ? new ConnectionPoint(port, port.GetParameter(point)) : null;
        }

        /// <summary>
        /// Tries to connect the specified connection port to an existing connection port near the specified point.
        /// </summary>
        /// <param name="port"></param>
        /// <param name="point"></param>
        /// <param name="validPort"></param>
        public void TryConnect(ConnectionPort port, Vector2D point, Predicate<ConnectionPort> validPort = null)
        {
            // Disconnecting first means that moving away from every target leaves the port free.
            // While a target is near, the port is reconnected on each call, with the target point
            // passed first as the master side.
            ConnectionHelper.DisconnectFromMaster(port);
            ConnectionPoint connectionPoint = GetNearestConnectionPoint(point, validPort);
            if (connectionPoint != null)
                ConnectionHelper.Connect(connectionPoint, new ConnectionPoint(port, null));
        }
    }
}
