/*
 * Registers the implementations that apply within a mind map document. Nodes get org chart
 * adorners and move behaviour. Rectangle-based elements get mind map auto-connect behaviour.
 */
using Belrelio;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts
{
    [Belrelio.Drawing.ContextRegister(typeof(MindMapDocumentType))]
    public class MindMapDocumentTypeContextRegister : Belrelio.Drawing.ContextRegister
    {
        public override void Register(IDispatchScope scope)
        {
            scope.RegisterImplementation(typeof(INode), typeof(Belrelio.Drawing.IAdornersProvider), typeof(OrgChartElementAdornersProvider));
            scope.RegisterImplementation(typeof(INode), typeof(Belrelio.Drawing.IMoveBehaviour), typeof(OrgChartElementMoveBehaviour));
            // Each call maps a target type and a service interface to the implementing class. The
            // base registration runs after these three.
            scope.RegisterImplementation(typeof(Belrelio.Diagrams.RectangleBase), typeof(IAutoConnectable), typeof(MindMapElementAutoConnectable));
         
            base.Register(scope);
        }
    }
}
