/*
 * For organizational chart documents, sends adorners and move behaviour of every INode to the
 * org-chart implementations. It also sends auto-connection of RectangleBase elements to
 * MindMapElementAutoConnectable. Each call maps a target type and a service interface to an
 * implementation type, and these calls come before the base registrations.
 */
using Belrelio.Diagrams.FlowCharts;
using Belrelio.Drawing;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.FlowCharts
{
    [ContextRegister(typeof(Belrelio.Diagrams.FlowCharts.OrganizationalChartDocumentType))]
    public class OrganizationalChartDocumentTypeContextRegister : ContextRegister
    {
        public override void Register(IDispatchScope scope)
        {
            scope.RegisterImplementation(typeof(Belrelio.Drawing.Connections.INode), typeof(IAdornersProvider), typeof(OrgChartElementAdornersProvider));
            scope.RegisterImplementation(typeof(Belrelio.Drawing.Connections.INode), typeof(IMoveBehaviour), typeof(OrgChartElementMoveBehaviour));
            scope.RegisterImplementation(typeof(Belrelio.Diagrams.RectangleBase), typeof(Belrelio.Drawing.Connections.IAutoConnectable), typeof(Belrelio.Diagrams.FlowCharts.MindMapElementAutoConnectable));
            base.Register(scope);
        }
    }
}
