/*
 * Builds the full set of editing adorners for a path shape block, then asks the top provider for
 * connect adorners. For this type, GetConnectAdorners adds one outside connect adorner on the
 * block's figure port, and only in flow documents.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using System.Collections.Generic;

namespace Belrelio.Diagrams;

[AdornersProvider(typeof(PathShapeBlock))]
public class PathShapeBlockAdornersProvider : AdornersProvider<PathShapeBlock>
{
    public override void GetAdorners(PathShapeBlock element, IList<Adorner> adorners)
    {
        base.GetAdorners(element, adorners);
        ResizeAdorner.CreateResizeAdorners(adorners, element, Container, null);
        adorners.Add(new RotateAdorner(Container, element, null));
        adorners.Add(new DeleteAdorner(Container, element, false));
        adorners.Add(new SmartTagAdorner(Container, element, false));
        adorners.Add(new MoveCloneAdorner(Container, element, false));
        adorners.Add(new MoveAdorner(Container, element, false));
        adorners.Add(new EditTextAdorner(Container, element, false));
        adorners.Add(new LinkAdorner(Container, element));
        adorners.Add(new PathShapeBlockTextPositionAdorner(Container, element));
        Top.GetConnectAdorners(element, adorners);
    }

    public override void GetConnectAdorners(PathShapeBlock element, IList<Adorner> adorners)
    {
        var document = element.GetDocument();
        // Adds no connect adorner when the block is not in a document, the document type is not a
        // flow type, or there is no figure port.
        if (document is not null)
        {
            if (document.DocumentType is FlowDocumentTypeBase && element.FigurePort is not null)
                adorners.Add(new OutsideConnectAdorner(Container, element, element.FigurePort));
        }
    }
}
