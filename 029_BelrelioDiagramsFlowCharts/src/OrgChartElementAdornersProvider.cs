/*
 * Supplies org chart highlight adorners in this order: the base ones, then the element's connect
 * adorners, then an expand adorner.
 */
using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams.FlowCharts
{
  public class OrgChartElementAdornersProvider : AdornersProvider<Element>
  {
    public override void GetHighlightAdorners(Element element, IList<Adorner> adorners)
    {
      base.GetHighlightAdorners(element, adorners);

      // Connect adorners are requested through Top, not this; GetConnectAdorners below adds a
      // bottom connect adorner on the node's figure port.
      Top.GetConnectAdorners(element, adorners);
      adorners.Add(new ExpandAdorner(Container, element));
    }

    public override void GetConnectAdorners(Element element, IList<Adorner> adorners)
    {
      adorners.Add(new OrgChartBottomConnectAdorner(Container, element, (element as Belrelio.Drawing.Connections.INode).FigurePort));
    }
  }
}
