/*
 * Generates connect adorners for an org chart element by walking its known connection ports and
 * skipping Far ports. A PointPort yields one OrgChartConnectAdorner, and an EllipsePort yields
 * four at evenly spaced angles around the ellipse.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;


namespace Belrelio.Diagrams.FlowCharts
{
    public class OrgChartConnectAdornerGroup: GeneratedAdorner
    {
        private const int EllipseAdornerAmount = 4;

        public OrgChartConnectAdornerGroup(IContainer container, IDrawingElement element, String triggers)
            : base(container, element, triggers)
        {
        }

        public override IList<Adorner> Generate()
        {
            // Returns null, not an empty list, when the group is inactive.
            if (IsActive)
            {
				List<Adorner> adorners = new List<Adorner>();
				// Element must implement IConnectable; otherwise the cast gives null and the call
				// to GetKnownPorts fails.
				CreateConnectAdorners(adorners, Element as IConnectable, Container);
                return adorners;
            }
            return null;
        }

        void CreateConnectAdorners(IList<Adorner> adorners, IConnectable element, IContainer container)
        {
            foreach (ConnectionPort port in element.GetKnownPorts())
            {
				if (port.PortType != ConnectionPortType.Far)
				{
                    if (port is PointPort) 
					{
                        adorners.Add(new OrgChartConnectAdorner(container, element, port));
					}
                    if (port is EllipsePort) 
                    {
                        EllipsePort ellipsePort = port as EllipsePort;
                        // n from 0 to 3 gives 0, 90, 180 and 270 degrees, converted to radians for
                        // EllipsePortParameter; the step stays at 90 degrees, so an amount above 4
                        // repeats positions (n = 4 gives 360, the same as 0).
                        for (int n = 0; n < EllipseAdornerAmount; n++)
                        {
                            double angle = GeometryUtilities.ConvertToRadians(90*n);
                            adorners.Add(new OrgChartConnectAdorner(Container, Element, ellipsePort, new EllipsePortParameter(angle)));                            
                        }
                    }
				}
            }
        }
    }
}
