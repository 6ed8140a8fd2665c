/*
 * Within the scope for FlowDocumentTypeBase, registers an adorner provider for RectangleBase
 * elements whose highlight adorners also include the connect adorners from Top, added after the
 * base ones.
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

	public class FlowDocumentTypeRectangleBaseAdornersProvider : AdornersProvider<RectangleBase>
	{
		public override void GetHighlightAdorners(RectangleBase element, System.Collections.Generic.IList<Adorner> adorners)
		{
			base.GetHighlightAdorners(element, adorners);

			this.Top.GetConnectAdorners(element, adorners);
		}
	}
}
