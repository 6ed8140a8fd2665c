/*
 * For RectangleBase, returns the base highlight adorners followed by the connect adorners from the
 * top provider, so highlighted rectangles also offer connection adorners.
 */
using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams;

public class FlowDocumentTypeRectangleBaseAdornersProvider : AdornersProvider<RectangleBase>
{
    public override void GetHighlightAdorners(RectangleBase element, IList<Adorner> adorners)
    {
        base.GetHighlightAdorners(element, adorners);
        Top.GetConnectAdorners(element, adorners);
    }
}
