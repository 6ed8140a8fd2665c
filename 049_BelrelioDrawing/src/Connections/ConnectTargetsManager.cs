/*
 * Finds the elements near a pointer position that a dragged port could attach to, picks a port on
 * them, and then either connects to it or draws hints for it. GetConnectableElements hit-tests the
 * view model's root element within a radius set in view units. GetNearestConnectionPort and
 * GetNearestConnectionPoint then pick a Master or Dual port from those elements. TryConnect and
 * DrawOverlay both build on that chain. The source object passed to the constructor is left out,
 * so an element never offers itself as a target.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing.Connections;

public class ConnectTargetsManager
{
    private const double HitPointRadius = 8;
    /// <summary>
    /// Search radius in view units; SizeToModel converts it to model units on each call, so the
    /// catch area keeps the same on-screen size at any zoom.
    /// </summary>
    private const double NearestPointRadius = 20;

    private readonly object source;
    /// <summary>
    /// Translucent red fill for the large halo that DrawOverlay draws around the chosen point.
    /// </summary>
    private readonly FillPattern connectPointFill = new SolidFill(Color.FromArgb(90, 255, 0, 0));

    public ConnectTargetsManager(IContainer container, object source)
    {
        Container = container;
        ViewService = container.Resolve<IViewService>();
        this.source = source;
    }

    private IContainer Container { get; }
    private IViewService ViewService { get; }
    private DrawingViewModel ViewModel => ViewService.ViewModel;

    /// <summary>
    /// The result is filtered lazily with LINQ, so callers that walk it more than once should
    /// materialize it, as DrawOverlay does.
    /// </summary>
    public IEnumerable<IConnectable> GetConnectableElements(Vector2D point)
    {
        double worldRadius = ViewModel.SizeToModel(NearestPointRadius);
        // Drops the source element and any element without a Master or Dual port, since only those
        // ports accept a connection here.
        return Container.Resolve<IProjector>().HitTestAllByBounds(ViewModel.GetRootElement(), point, worldRadius, ViewModel.DrawingView.HitTestContext).OfType<IConnectable>().Where(el => el != source && HasCompatiblePorts(el));
    }

    private bool HasCompatiblePorts(object el)
    {
        if (el is IConnectable connectable)
        {
            return connectable.GetKnownPorts().Any(p => p.PortType == ConnectionPortType.Master || p.PortType == ConnectionPortType.Dual);
        }

        return false;
    }

    /// <summary>
    /// Returns the first port that passes the hit test, not the closest one. Elements are tried in
    /// the order given, and each element's ports from last to first, so a later port in
    /// GetKnownPorts wins where several overlap the point.
    /// </summary>
    public ConnectionPort GetNearestConnectionPort(IEnumerable<IConnectable> elements, Vector2D point, Predicate<ConnectionPort> validPort = null)
    {
        // A null predicate accepts every port.
        validPort ??= port => true;
        double worldRadius = ViewModel.SizeToModel(NearestPointRadius);

        foreach (IConnectable connectableElement in elements)
        {
            foreach (ConnectionPort cp in connectableElement.GetKnownPorts().Reverse())
            {
                if (cp.PortType == ConnectionPortType.Master || cp.PortType == ConnectionPortType.Dual)
                {
                    if (cp.HitTest(point, worldRadius, ViewModel.DrawingView.HitTestContext) && validPort(cp))
                    {
                        return cp;
                    }
                }
            }
        }

        return null;
    }

    public ConnectionPoint GetNearestConnectionPoint(IEnumerable<IConnectable> elements, Vector2D point, Predicate<ConnectionPort> validPort = null)
    {
        ConnectionPort port = GetNearestConnectionPort(elements, point, validPort);
        if (port != null)
        {
            // GetParameter records where on the port the point falls, so a connection to a line or
            // shape port keeps that exact spot.
            return new ConnectionPoint(port, port.GetParameter(point));
        }

        return null;
    }

    public void TryConnect(ConnectionPort port, Vector2D point, Predicate<ConnectionPort> validPort = null)
    {
        // The port is freed from any current master before the search, so a drop with no target
        // nearby leaves it unconnected rather than on its old master.
        ConnectionHelper.DisconnectFromMaster(port);

        ConnectionPoint connectionPoint = GetNearestConnectionPoint(GetConnectableElements(point), point, validPort);
        if (connectionPoint != null)
        {
            // The found point becomes the master side and the dragged port the slave side.
            ConnectionHelper.Connect(connectionPoint, new ConnectionPoint(port));
        }
    }

    public void DrawOverlay(IDrawingContext context, Vector2D point, Predicate<ConnectionPort> validPort = null)
    {
        // Materialized once so the hit test is not repeated for the nearest-point search and the
        // drawing loop.
        List<IConnectable> connectableElements = GetConnectableElements(point).ToList();
        ConnectionPoint nearestPoint = GetNearestConnectionPoint(connectableElements, point, validPort);

        ConnectionPortPainter connectionPortDrawer = new ConnectionPortPainter(ViewModel, context, nearestPoint?.Port);

        foreach (IConnectable connectableElement in connectableElements)
        {
            foreach (ConnectionPort cp in connectableElement.GetKnownPorts())
            {
                if (cp.PortType == ConnectionPortType.Master || cp.PortType == ConnectionPortType.Dual)
                {
                    // Ports rejected by the predicate are not drawn at all.
                    if (validPort == null || validPort(cp))
                    {
                        cp.Visit(connectionPortDrawer);
                    }
                }
            }
        }

        // Figure ports are already highlighted by the painter, so the dot and halo are drawn only
        // for other port kinds. With AdornerScale 1 the halo is 120 view units across and the dot
        // 10, both centred on the point in view coordinates.
        if (nearestPoint != null && !(nearestPoint.Port is FigurePort))
        {
            Vector2D p = ViewModel.ToView(nearestPoint.GetPoint());
            double pr = 5 * ViewModel.DrawingView.AdornerScale;
            double pr2 = 60 * ViewModel.DrawingView.AdornerScale;
            context.DrawEllipse(p - new Vector2D(pr2), new Vector2D(2 * pr2), connectPointFill, null);
            context.DrawEllipse(p - new Vector2D(pr), new Vector2D(2 * pr), FillPattern.Red, null);
        }
    }
}
