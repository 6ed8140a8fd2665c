/*
 * Supplies a wall's editing handles: delete, smart tag, move-clone, move and link adorners, one
 * connect handle per end, and a thickness handle. Each end handle reads and writes its own point,
 * gets the opposite end, rejects FigurePort targets, and has a callback that draws the wall's
 * length dimensions. The thickness handle sits half a thickness off the end point and turns a
 * dragged point back into Thickness.
 */
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FloorPlans
{
    [AdornersProvider(typeof(FloorPlanWall))]
    public class FloorPlanWallAdornersProvider : AdornersProvider<FloorPlanWall>
    {

        public override void GetAdorners(FloorPlanWall element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            adorners.Add(new DeleteAdorner(Container, element));
            adorners.Add(new SmartTagAdorner(Container, element));
            adorners.Add(new MoveCloneAdorner(Container, element));
            adorners.Add(new MoveAdorner(Container, element));
            adorners.Add(new LinkAdorner(Container, element));
            adorners.Add(new ConnectPointAdorner(Container, element, element.StartPort, () => element.StartPoint, (p) => element.StartPoint = p, () => element.EndPoint, (port) => !(port is FigurePort), (c) => DrawLineDims(c, element)));
            adorners.Add(new ConnectPointAdorner(Container, element, element.EndPort, () => element.EndPoint, (p) => element.EndPoint = p, () => element.StartPoint, (port) => !(port is FigurePort), (c) => DrawLineDims(c, element)));
            // The comma-joined names list StartPoint, EndPoint and Thickness, the properties the
            // handle position is computed from.
            this.AddAdornerPoint(adorners, element, GetThicknessControlPoint, SetThicknessControlPoint, nameof(FloorPlanWall.StartPoint) + "," + nameof(FloorPlanWall.EndPoint) + "," + nameof(FloorPlanWall.Thickness));
        }

        public void DrawLineDims(IDrawingContext context, FloorPlanWall element)
        {
            DrawingViewModel vm = Container.Resolve<IViewService>().ViewModel;
            ISnapService snapService = Container.Resolve<ISnapService>();
            // The measure unit and scale come from the snap service, not from the wall's page.
            AdornerPainter.DrawLineObjectDims(context, vm, snapService.DrawingMeasureUnit, snapService.Scale, element.StartPoint, element.EndPoint);
        }

        public Vector2D GetThicknessControlPoint(FloorPlanWall element)
        {
            Vector2D start = element.StartPoint;
            Vector2D end = element.EndPoint;

            Vector2D p = end - start;
            p = p.Rotate(System.Math.PI / 2);
            // For a wall from (0,0) to (100,0) with Thickness 10, the handle is at (100,5): the
            // base rotated 90 degrees and scaled to half the thickness.
            return end + p.GetReScaleVector(element.Thickness / 2);
        }

        public void SetThicknessControlPoint(FloorPlanWall element, Vector2D value)
        {
            // Inverse of the getter: a point 5 from the wall's line gives Thickness 10.
            element.Thickness = 2 * GeometryUtilities.GetDistanceToLine(value, element.StartPoint, element.EndPoint);

        }

    }

}
