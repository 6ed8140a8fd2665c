/*
 * Registers mind map overrides before the base registrations. Nodes get the org chart adorner and
 * move behaviours. RectangleBase shapes get the mind map auto-connect implementation.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Register implementations required for MindMap document type
    /// </summary>
    [ContextRegister(typeof(MindMapDocumentType))]
    public class MindMapDocumentTypeContextRegister : ContextRegister
    {
        public override void Register(IDispatchScope scope)
        {
            scope.RegisterImplementation(typeof(INode), typeof(IAdornersProvider), typeof(OrgChartElementAdornersProvider));
            scope.RegisterImplementation(typeof(INode), typeof(IMoveBehaviour), typeof(OrgChartElementMoveBehaviour));
            // Keyed on RectangleBase rather than INode, so only rectangle-based shapes pick up
            // this auto-connect behaviour.
            scope.RegisterImplementation(typeof(RectangleBase), typeof(IAutoConnectable), typeof(MindMapElementAutoConnectable));
            base.Register(scope);
        }
    }
}
