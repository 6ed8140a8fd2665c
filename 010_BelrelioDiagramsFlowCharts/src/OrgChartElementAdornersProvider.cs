/*
 * Gives each org-chart element an expand/collapse button. When the element's figure port exists,
 * it also adds a connect adorner bound to that port. Both are added after the base adorners.
 */
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.FlowCharts
{
    public class OrgChartElementAdornersProvider : AdornersProvider<Element>
    {
        public override void GetAdorners(Element element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            adorners.Add(new ExpandAdorner(Container, element));
            var port = (element as INode).FigurePort;
            if (port != null)
            {
                adorners.Add(new OrgChartConnectAdorner(Container, element, port));
            }
        }
    }
}
