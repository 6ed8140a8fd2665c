/*
 * When the organizational chart document type is in use, registers the org chart smart tags,
 * adorners and move behaviour for nodes and the org chart adorner factory for elements. It then
 * lets the base register its own implementations.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
  [ContextRegister(typeof(OrganizationalChartDocumentType))]
  public class OrganizationalChartDocumentTypeContextRegister : ContextRegister
  {
    public override void Register(IDispatchScope scope)
    {
      scope.RegisterImplementation(typeof(Belrelio.Drawing.Connections.INode), typeof(Drawing.ISmartTagsProvider), typeof(OrgChartElementSmartTagsProvider));
      scope.RegisterImplementation(typeof(Belrelio.Drawing.Connections.INode), typeof(IAdornersProvider), typeof(OrgChartElementAdornersProvider));
      scope.RegisterImplementation(typeof(Belrelio.Drawing.Connections.INode), typeof(IMoveBehaviour), typeof(OrgChartElementMoveBehaviour));

      // The factory is keyed on Element rather than INode, unlike the three registrations above.
      scope.RegisterImplementation(typeof(Element), typeof(IAdornersFactory), typeof(OrgChartAdornersFactory));
      base.Register(scope);
    }
  }
}
