/*
 * Supplies adorners for an org chart image group, targeting its main element rather than the group
 * itself. Highlighting adds the inherited highlight adorners, the connect adorners obtained
 * through Top, and an expand toggle. The connect set is a single org chart connect adorner on the
 * main element's figure port.
 */
using System.Collections.Generic;
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Provides adorners for OrgChartImageGroup.
    /// </summary>
    [AdornersProvider(typeof(OrgChartImageGroup))]
    public class OrgChartImageGroupAdornersProvider : AdornersProvider<OrgChartImageGroup>
    {
        /// <summary>
        /// The as cast returns null when the main element is not an INode.
        /// </summary>
        INode GetMainElement(OrgChartImageGroup element)
        {
            return element.MainElement as INode;
        }

        public override void GetHighlightAdorners(OrgChartImageGroup element, IList<Adorner> adorners)
        {
            base.GetHighlightAdorners(element, adorners);
            Top.GetConnectAdorners(element, adorners);
            adorners.Add(new ExpandAdorner(Container, GetMainElement(element)));
        }

        public override void GetConnectAdorners(OrgChartImageGroup element, IList<Adorner> adorners)
        {
            adorners.Add(new OrgChartConnectAdorner(Container, GetMainElement(element), GetMainElement(element).FigurePort));
        }
    }
}
