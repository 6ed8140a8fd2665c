/*
 * Builds the adorners for a line primitive: after the base set come delete, smart-tag, move-clone,
 * move and link adorners, then one point adorner for each endpoint. Both point adorners share a
 * callback that draws the line's dimensions.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Belrelio;
using Belrelio.Drawing;
namespace Belrelio.Diagrams
{
    [AdornersProvider(typeof(LinePrimitive))]
    public class LinePrimitiveAdornersProvider : AdornersProvider<LinePrimitive>
    {
        public override void GetAdorners(LinePrimitive element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            adorners.Add(new DeleteAdorner(Container, element, true, null));
            adorners.Add(new SmartTagAdorner(Container, element, true, null));
            adorners.Add(new MoveCloneAdorner(
                Container, element, true, null));
            adorners.Add(new MoveAdorner(Container, element, true, null));
            adorners.Add(new LinkAdorner(Container, element));
            Expression<Func<LinePrimitive, Vector2D>> getStartPoint = e => e.StartPoint;
            adorners.Add(PointAdorner.Create(
                Container, element,
                getStartPoint,
                true, PointAdornerStyle.Normal,
                context => DrawLineDims(context, element)));
            Expression<Func<LinePrimitive, Vector2D>> getEndPoint = e => e.EndPoint;
            adorners.Add(PointAdorner.Create(
                Container, element,
                getEndPoint,
                true, PointAdornerStyle.Normal,
                context => DrawLineDims(context, element)));
        }

        public void DrawLineDims(
                IDrawingContext context,
                LinePrimitive element)
        {
            // The services are resolved on every call rather than cached, so the measure unit and
            // scale passed on are the ones current at drawing time.
            var vm = Container.Resolve<IViewService>().ViewModel;
            var snapProvider = Container.Resolve<ISnapService>();
            AdornerPainter.DrawLineObjectDims( context,
                    vm,
                    snapProvider.DrawingMeasureUnit,
                    snapProvider.Scale,
                    element.StartPoint,
                    element.EndPoint);
        }
    }
}
