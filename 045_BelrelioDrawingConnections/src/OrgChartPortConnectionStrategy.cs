/*
 * Rewrites org-chart connection requests before handing them to HierarchyPortConnectionStrategy.
 * For each request whose two port owners are both INode, it reads the start owner's org-chart
 * settings. Unless the style is BestDistance, each end whose port is a figure port is moved to a
 * port chosen by OrgChartDirectionHelper: either a fixed side, or an automatic point that depends
 * on the other node. The hierarchy strategy then processes every request, changed or not.
 */
using System.Collections.Generic;
using Belrelio;
using Belrelio.Diagrams.FlowCharts;

namespace Belrelio.Drawing.Connections
{
    public class OrgChartPortConnectionStrategy : IPortConnectionStrategy
    {
        #region IPortConnectionStrategy Members

        public void RequestProcessing(List<PortConnectionStrategyRequest> requests, List<IDrawingElement> elements)
        {
            foreach (PortConnectionStrategyRequest request in requests)
            {
                if (request.StartPort.Owner is INode && request.EndPort.Owner is INode)
                {
                    // The start node is treated as the parent, and its settings govern both ends
                    // of the connection.
                    IOrgChartProperties properties = new OrgChartProperties(request.StartPort.Owner as Automated);

                    if (properties != null && properties.PortConnectionStyle != OrgChartPortConnectionStyle.BestDistance)
                    {
                        INode parent = request.StartPort.Owner as INode;
                        INode child = request.EndPort.Owner as INode;

                        if (PortConnectionStrategyUtils.IsFigurePort(request.StartPort))
                        {
                            ConnectionPoint startPoint;
                            if (properties.TurnParentToDifferentSides)
                            {
                                // The automatic point takes the child first and the parent second,
                                // which is the reverse of the child-end call below.
                                startPoint = OrgChartDirectionHelper.GetAutoConnectionPoint(child, parent, properties.LayoutDirection, properties.ChildPort);
                            }
                            else
                            {
                                startPoint = OrgChartDirectionHelper.GetPort(parent, properties.LayoutDirection);
                            }

                            // Port and parameter are replaced together, so the parameter always
                            // belongs to the port it is used with.
                            request.StartPort = startPoint.Port;
                            request.StartParameter = startPoint.Parameter;
                        }

                        if (PortConnectionStrategyUtils.IsFigurePort(request.EndPort))
                        {
                            ConnectionPoint endPoint;
                            if (properties.CanAutoInvertChildPort)
                            {
                                endPoint = OrgChartDirectionHelper.GetAutoConnectionPoint(parent, child, properties.LayoutDirection, properties.ChildPort);
                            }
                            else
                            {
                                endPoint = OrgChartDirectionHelper.GetPort(child, properties.ChildPort);
                            }

                            request.EndPort = endPoint.Port;
                            request.EndParameter = endPoint.Parameter;
                        }
                    }
                }
            }

            // Runs on the full list, including requests that the loop skipped or left unchanged.
            new HierarchyPortConnectionStrategy().RequestProcessing(requests, elements);
        }

        #endregion
    }
}
