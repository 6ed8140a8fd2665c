/*
 * Supplies the handles for a selected line primitive: delete, smart-tag, move-clone, move and link
 * adorners, plus square point handles on both endpoints. Each endpoint handle's drawing callback
 * goes through DrawLineDims, which pulls the view model and the snap service's measure unit and
 * scale from the container and paints the segment's dimensions.
 */
using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams;

[AdornersProvider(typeof(LinePrimitive))]
public class LinePrimitiveAdornersProvider : AdornersProvider<LinePrimitive>
{
    public override void GetAdorners(LinePrimitive element, IList<Adorner> adorners)
    {
        base.GetAdorners(element, adorners);

        adorners.Add(new DeleteAdorner(Container, element, true));
        adorners.Add(new SmartTagAdorner(Container, element, true));
        adorners.Add(new MoveCloneAdorner(Container, element, true));
        adorners.Add(new MoveAdorner(Container, element, true));
        adorners.Add(new LinkAdorner(Container, element));

        // A selector ties each handle to one endpoint, but both callbacks draw the dimensions of
        // the whole segment, whichever end the handle belongs to.
        adorners.Add(PointAdorner.Create(Container, element, e => e.StartPoint, true, PointAdornerStyle.Square, c =>
        {
            DrawLineDims(c, element);
        }));
        adorners.Add(PointAdorner.Create(Container, element, e => e.EndPoint, true, PointAdornerStyle.Square, c =>
        {
            DrawLineDims(c, element);
        }));
    }

    public void DrawLineDims(IDrawingContext context, LinePrimitive element)
    {
        // The view and snap services are resolved on each call rather than held by the provider.
        var viewModel = Container.Resolve<IViewService>().ViewModel; 
        var snapService = Container.Resolve<ISnapService>();
        AdornerPainter.DrawLineObjectDims(context, viewModel, snapService.DrawingMeasureUnit, snapService.Scale, element.StartPoint, element.EndPoint);
    }
}
