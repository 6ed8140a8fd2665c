/*
 * Rewrites connection requests between two nodes so that ends resting on a whole figure are moved
 * to specific ports chosen from org-chart settings. Only ends on a FigurePort are moved, and ends
 * on other ports stay as given. Requests are changed in place, and the full list is then handed to
 * a hierarchy strategy, which therefore sees the new ports and parameters.
 */
using System.Collections.Generic;

using Belrelio.Diagrams.FlowCharts;


namespace Belrelio.Drawing.Connections;

public class OrgChartPortConnectionStrategy : IPortConnectionStrategy
{
    public void RequestProcessing(List<PortConnectionStrategyRequest> requests,
        List<IDrawingElement> elements,
        int border)
    {
        foreach (var r in requests)
        {
            // Only links whose two ends both belong to nodes are rewritten; all others pass
            // through unchanged.
            if (r.StartPort.Owner is INode && r.EndPort.Owner is INode)
            {
                // Settings are read from the start node, so the parent's configuration governs
                // both ends of the link.
                IOrgChartProperties properties = new OrgChartProperties(r.StartPort.Owner as Automated);
                // With BestDistance the request is left exactly as received.
                if (properties != null &&
                    properties.PortConnectionStyle != OrgChartPortConnectionStyle.BestDistance)
                {
                    var parent = r.StartPort.Owner as INode;
                    var child = r.EndPort.Owner as INode;

                    if (PortConnectionStrategyUtils.IsFigurePort(r.StartPort))
                    {
                        ConnectionPoint parentPoint;
                        // TurnParentToDifferentSides picks the parent's side from where the child
                        // sits; otherwise the port depends only on the layout direction.
                        if (properties.TurnParentToDifferentSides)
                        {
                            parentPoint = OrgChartDirectionHelper.GetAutoConnectionPoint(child, parent,
                                properties.LayoutDirection, properties.ChildPort);
                        }
                        else
                        {
                            parentPoint = OrgChartDirectionHelper.GetPort(parent,
                                properties.LayoutDirection);
                        }

                        // Port and parameter are replaced together so the parameter always belongs
                        // to the new port.
                        r.StartPort = parentPoint.Port;
                        r.StartParameter = parentPoint.Parameter;
                    }

                    if (PortConnectionStrategyUtils.IsFigurePort(r.EndPort))
                    {
                        ConnectionPoint childPoint;
                        // CanAutoInvertChildPort lets the child's side follow the parent's
                        // position; otherwise the fixed ChildPort side is used.
                        if (properties.CanAutoInvertChildPort)
                        {
                            childPoint = OrgChartDirectionHelper.GetAutoConnectionPoint(parent, child,
                                properties.LayoutDirection, properties.ChildPort);
                        }
                        else
                        {
                            childPoint = OrgChartDirectionHelper.GetPort(child, properties.ChildPort);
                        }

                        r.EndPort = childPoint.Port;
                        r.EndParameter = childPoint.Parameter;
                    }
                }
            }
        }
        // Runs for every request, rewritten or not, so non-node links and BestDistance charts
        // still get hierarchy processing.
        var strategy = new HierarchyPortConnectionStrategy();
        strategy.RequestProcessing(requests, elements, border);
    }
}
