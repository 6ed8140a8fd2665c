/*
 * Creates the connect adorner group for org chart elements from the dispatch container, the
 * element and the trigger string, which it passes on unchanged.
 */
using Belrelio.Drawing;
using Belrelio.Dispatch;
namespace Belrelio.Diagrams.FlowCharts
{
  public class OrgChartAdornersFactory : StatelessImplementation, IAdornersFactory
  {
    public Drawing.Adorner CreateConnectAdornerGroup(IDrawingElement element, string triggers)
    {
      return new OrgChartConnectAdornerGroup(Container, element, triggers);
    }
  }
}
