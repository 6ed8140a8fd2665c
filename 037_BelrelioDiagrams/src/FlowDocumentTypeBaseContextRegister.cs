/*
 * When the FlowDocumentTypeBase context is active, RectangleBase elements get
 * FlowDocumentTypeRectangleBaseAdornersProvider as their IAdornersProvider; the base registrations
 * run afterwards.
 */
using Belrelio.Dispatch;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
	[ContextRegister( typeof( FlowDocumentTypeBase ) )]
	public class FlowDocumentTypeBaseContextRegister : ContextRegister
		{
		public override void Register( IDispatchScope scope )
			{
			scope.RegisterImplementation( typeof( RectangleBase ), typeof( IAdornersProvider ), typeof( FlowDocumentTypeRectangleBaseAdornersProvider ) );
			base.Register( scope );
			}
		}
}
