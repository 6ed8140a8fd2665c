/*
 * Builds the full handle set for a FloorPlanHitch: the base handles, delete, smart tag,
 * move-clone, move, link, left and right resize, a center connect handle, a rotate handle with a
 * hooked mode, and a thickness handle. The thickness handle's getter and setter are inverses: the
 * point sits half the thickness off the hitch's axis, and dragging it sets the thickness to twice
 * the point's distance from that axis.
 */
using System;
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FloorPlans
{
    [AdornersProvider(typeof(FloorPlanHitch))]
    public class FloorPlanHitchAdornersProvider : AdornersProvider<FloorPlanHitch>
    {
        public override void GetAdorners(FloorPlanHitch element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            adorners.Add(new DeleteAdorner(Container, element));
            adorners.Add(new SmartTagAdorner(Container, element));
            adorners.Add(new MoveCloneAdorner(Container, element));
            adorners.Add(new MoveAdorner(Container, element));
            adorners.Add(new LinkAdorner(Container, element));
            // Only the center-left and center-right resize handles are added, so resizing changes
            // length along the axis and not thickness.
            adorners.Add(new ResizeAdorner(Container, element, ResizePoint.CenterLeft));
            adorners.Add(new ResizeAdorner(Container, element, ResizePoint.CenterRight));
            // The center may snap only to LinePort targets; dragging it moves the element's
            // Center.
            adorners.Add(new ConnectPointAdorner(Container, element, element.CenterPort, () => element.Center, p => element.Center = p, null,
                                                                port => port is LinePort));
            // This rotate handle swaps in a flip-only operation while the hitch is hooked.
            adorners.Add(new FloorPlanHitchHookedRotateAdorner(Container, element));
            DelegatePointAdorner thicknessControlPointAdorner = new DelegatePointAdorner(Container, element, () => GetThicknessControlPoint(element), p => SetThicknessControlPoint(element, p));
            // The thickness handle is hidden while the hitch is hooked.
            thicknessControlPointAdorner.IsVisibleFunc = () => !element.IsHooked;
            adorners.Add(thicknessControlPointAdorner);
        }

        /// <summary>
        /// Takes the axis from the left to the right center point, turns it a quarter turn,
        /// rescales it to half the thickness and offsets it from the right center. Example: with a
        /// thickness of 6, the handle sits 3 units off the axis beside the right end.
        /// </summary>
        public Vector2D GetThicknessControlPoint(FloorPlanHitch element)
        {
            Vector2D a = element.LeftCenterPoint;
            Vector2D b = element.RightCenterPoint;
            Vector2D width = (b - a);
            width = width.Rotate(Math.PI / 2);
            return b + width.GetReScaleVector(element.Thickness / 2);
        }

        public void SetThicknessControlPoint(FloorPlanHitch element, Vector2D value)
        {
            // Inverse of the getter: a handle dragged 3 units from the axis line gives Thickness
            // 6, and the getter then places the handle back at that spot.
            element.Thickness = 2 * GeometryUtilities.GetDistanceToLine(value, element.LeftCenterPoint, element.RightCenterPoint);
        }

    }
}
