/*
 * Adds a start-point and an end-point handle to line smart shapes. Each handle reads and writes
 * its endpoint through world/element conversion. Each handle also overlays the shape's dimensions,
 * drawn from both endpoints at their current positions.
 */
using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Animations
{
    [AdornersProvider(typeof(LineSmartShape))]
    public class LineSmartShapeAdornersProvider : AdornersProvider<LineSmartShape>
    {
        public override void GetAdorners(LineSmartShape element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            adorners.Add(new DelegatePointAdorner(this.Container, element, () => TransformTreeUtilities.PointToWorld(element, element.StartPoint), p => element.StartPoint = TransformTreeUtilities.PointToElement(element, p), customOverlay: c => DrawLineDims(c, element)));
            adorners.Add(new DelegatePointAdorner(this.Container, element, () => TransformTreeUtilities.PointToWorld(element, element.EndPoint), p => element.EndPoint = TransformTreeUtilities.PointToElement(element, p), customOverlay: c => DrawLineDims(c, element)));
        }

        public void DrawLineDims(IDrawingContext context, LineSmartShape element)
        {
            // The services are looked up each time the overlay draws. The endpoints are converted
            // to world space before AdornerPainter draws them using the snap service's measure
            // unit and scale.
            var dw = Container.Resolve<IViewService>().ViewModel;
            var ss = Container.Resolve<ISnapService>();
            var start = TransformTreeUtilities.PointToWorld(element, element.StartPoint);
            var end = TransformTreeUtilities.PointToWorld(element, element.EndPoint);
            AdornerPainter.DrawLineObjectDims(context, dw, ss.DrawingMeasureUnit, ss.Scale, start, end);
        }
    }
}
