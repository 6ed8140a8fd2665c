/*
 * Supplies the editing handles for a UmlActivation. After the base handles it adds delete,
 * smart-tag, move-clone, move and link handles, resize handles at the top and bottom centres only,
 * and a connect point on the centre port. Highlighting uses only the base handles, and no connect
 * handles are given.
 */
using System.Collections.Generic;

using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts
{
  [AdornersProvider(typeof(UmlActivation))]
  public class UmlActivationAdornersProvider : AdornersProvider<UmlActivation>
  {
    public override void GetAdorners(
      UmlActivation element,
      IList<Adorner> adorners)
    {
      base.GetAdorners(element, adorners);

      adorners.Add(new DeleteAdorner(Container, element, true));
      adorners.Add(new SmartTagAdorner(Container, element, true));

      adorners.Add(new MoveCloneAdorner(Container, element, true));
      adorners.Add(new MoveAdorner(Container, element, true));

      adorners.Add(new LinkAdorner(Container, element));

      // Only the two vertical resize points are offered, which matches the transformer: it keeps a
      // height and a centre, not a width.
      adorners.Add(new ResizeAdorner(Container, element, ResizePoint.TopCenter));
      adorners.Add(new ResizeAdorner(Container, element, ResizePoint.BottomCenter));

      // The connect point reads and writes Center, so dragging it moves the whole bar.
      adorners.Add(new ConnectPointAdorner(Container, element, element.CenterPort,
        () => element.Center,
        (Vector2D p) => element.Center = p));
    }

    public override void GetHighlightAdorners(
      UmlActivation element,
      IList<Adorner> adorners)
    {
      base.GetHighlightAdorners(element, adorners);
    }

    public override void GetConnectAdorners(
      UmlActivation element,
      IList<Adorner> adorners)
    {
    }
  }
}
