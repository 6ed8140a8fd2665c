/*
 * Registers DragReplaceBehaviour against INode and IMoveBehaviour in the dispatch scope for
 * FlowChartDocumentType, then runs the base registration on that same scope.
 */
namespace Belrelio.Diagrams.FlowCharts
{
    using Drawing;
    using Drawing.Connections;

    [ContextRegister(typeof(FlowChartDocumentType))]
    public class FlowChartDocumentTypeContextRegister: ContextRegister
    {
        public override void Register(IDispatchScope scope)
        {
            scope.RegisterImplementation(
                typeof(INode),
                typeof(IMoveBehaviour),
                typeof(DragReplaceBehaviour));
            // The base registrations are added after the node behaviour.
            base.Register(scope);
        }
    }
}
