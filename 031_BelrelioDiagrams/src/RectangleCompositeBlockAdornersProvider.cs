/*
 * Adds an outside-connect adorner to a composite rectangle block only when it has a document of a
 * flow type and a figure port; otherwise nothing is added.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using System.Collections.Generic;

namespace Belrelio.Diagrams;

[AdornersProvider(typeof(RectangleCompositeBlock))]
public class RectangleCompositeBlockAdornersProvider : AdornersProvider<RectangleCompositeBlock>
{
    public override void GetConnectAdorners(RectangleCompositeBlock element, IList<Adorner> adorners)
    {
        var document = element.GetDocument();
        if (document != null && document.DocumentType is FlowDocumentTypeBase && element.FigurePort != null)
            adorners.Add(new OutsideConnectAdorner(Container, element, element.FigurePort));
    }
}
