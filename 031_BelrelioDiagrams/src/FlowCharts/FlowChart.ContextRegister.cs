/*
 * For flowchart documents, binds every INode's move behaviour to DragReplaceBehaviour, then lets
 * the base registration run.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts
{
    [ContextRegister(typeof(FlowChartDocumentType))]
    public class FlowChartDocumentTypeContextRegister : ContextRegister
    {
        public override void Register(IDispatchScope scope)
        {
            scope.RegisterImplementation(typeof(INode), typeof(IMoveBehaviour), typeof(DragReplaceBehaviour));
            base.Register(scope);
        }
    }
}
