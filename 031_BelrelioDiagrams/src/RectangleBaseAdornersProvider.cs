/*
 * Supplies the handles for rectangle-based elements: resize, rotate, delete, smart-tag,
 * move-clone, move and link adorners. Connect adorners are then requested through Top rather than
 * this class directly. This class's own connect step adds an outside-connect adorner.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using System.Collections.Generic;

namespace Belrelio.Diagrams;

[AdornersProvider(typeof(RectangleBase))]
public class RectangleBaseAdornersProvider : AdornersProvider<RectangleBase>
{
    public override void GetAdorners(RectangleBase element, IList<Adorner> adorners)
    {
        base.GetAdorners(element, adorners);
        ResizeAdorner.CreateResizeAdorners(adorners, element, Container);
        adorners.Add(new RotateAdorner(Container, element));
        adorners.Add(new DeleteAdorner(Container, element, false));
        adorners.Add(new SmartTagAdorner(Container, element, false));
        adorners.Add(new MoveCloneAdorner(Container, element, false));
        adorners.Add(new MoveAdorner(Container, element, false));
        adorners.Add(new LinkAdorner(Container, element));

        Top.GetConnectAdorners(element, adorners);
    }

    public override void GetHighlightAdorners(RectangleBase element, IList<Adorner> adorners)
    {
        // Adds nothing beyond the base highlight adorners.
        base.GetHighlightAdorners(element, adorners);
    }

    public override void GetConnectAdorners(RectangleBase element, IList<Adorner> adorners)
    {
        var document = element.GetDocument();
        // An element with no document, a non-flow document type or a missing figure port each get
        // no connect adorner.
        if (document != null && document.DocumentType is FlowDocumentTypeBase && element.FigurePort != null)
            adorners.Add(new OutsideConnectAdorner(Container, element, element.FigurePort));
    }
}
