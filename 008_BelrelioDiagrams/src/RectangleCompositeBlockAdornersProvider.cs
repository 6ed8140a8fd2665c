/*
 * Gives composite rectangle blocks an outside connect handle on their figure port. It is added
 * only when the block belongs to a document with a flow document type and has a figure port.
 */
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams;

[AdornersProvider(typeof(RectangleCompositeBlock))]
public class RectangleCompositeBlockAdornersProvider : AdornersProvider<RectangleCompositeBlock>
{
	public override void GetConnectAdorners(RectangleCompositeBlock element, IList<Adorner> adorners)
	{
		Document document = element.GetDocument();
		if (document != null && document.DocumentType is FlowDocumentTypeBase && element.FigurePort != null)
		{
			adorners.Add(new OutsideConnectAdorner(base.Container, element, element.FigurePort));
		}
	}
}
