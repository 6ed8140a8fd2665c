/*
 * Gives lines two endpoint handles. Each handle converts between world and element coordinates
 * and, while shown, draws the line's dimensions. Both handles share DrawLineDims, so the overlay
 * reflects both current endpoints.
 */
using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Animations
{
    [AdornersProvider(typeof(Line))]
    public class LineAdornersProvider : AdornersProvider<Line>
    {
        public override void GetAdorners(Line element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            adorners.Add(new DelegatePointAdorner(this.Container, element, () => TransformTreeUtilities.PointToWorld(element, element.StartPoint), p => element.StartPoint = TransformTreeUtilities.PointToElement(element, p), customOverlay: c => DrawLineDims(c, element)));
            adorners.Add(new DelegatePointAdorner(this.Container, element, () => TransformTreeUtilities.PointToWorld(element, element.EndPoint), p => element.EndPoint = TransformTreeUtilities.PointToElement(element, p), customOverlay: c => DrawLineDims(c, element)));
        }

        public void DrawLineDims(IDrawingContext context, Line element)
        {
            // The view model and snap service are resolved on every draw. Both endpoints are
            // converted to world coordinates so the dimensions use the snap service's measure unit
            // and scale.
            var dw = Container.Resolve<IViewService>().ViewModel;
            var ss = Container.Resolve<ISnapService>();
            var start = TransformTreeUtilities.PointToWorld(element, element.StartPoint);
            var end = TransformTreeUtilities.PointToWorld(element, element.EndPoint);
            AdornerPainter.DrawLineObjectDims(context, dw, ss.DrawingMeasureUnit, ss.Scale, start, end);
        }
    }
}
