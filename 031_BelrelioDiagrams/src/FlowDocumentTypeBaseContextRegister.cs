/*
 * For flow document types, registers FlowDocumentTypeRectangleBaseAdornersProvider as the
 * IAdornersProvider of RectangleBase in the given scope, before the base registrations run.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [ContextRegister(typeof(FlowDocumentTypeBase))]
    public class FlowDocumentTypeBaseContextRegister : ContextRegister
    {
        public override void Register(IDispatchScope scope)
        {
            scope.RegisterImplementation(typeof(RectangleBase), typeof(IAdornersProvider), typeof(FlowDocumentTypeRectangleBaseAdornersProvider));
            base.Register(scope);
        }
    }
}
