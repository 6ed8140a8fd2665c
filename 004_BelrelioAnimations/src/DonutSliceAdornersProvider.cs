/*
 * Gives donut slices one extra handle, besides the base adorners, for editing the inner radius.
 * The handle sits on the start-angle ray at InnerRadius times the centre-to-ellipse distance, and
 * dragging it changes only InnerRadius.
 */
using System;
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Animations
{
    [AdornersProvider(typeof(DonutSlice))]
    public class DonutSliceAdornersProvider : AdornersProvider<DonutSlice>
    {
        public override void GetAdorners(DonutSlice element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            this.AddAdornerPoint(adorners, element, GetControlPoint, SetControlPoint, "Location,Size,Rotation,InnerRadius");
        }

        public Vector2D GetControlPoint(DonutSlice element)
        {
            var angle = element.StartAngle.ConvertToRadians();
            // Example: Size (100,50), StartAngle 0, InnerRadius 0.5 gives an offset of (100·1·0.5,
            // 0)/2 = (25,0) from the centre (50,25), then Location is added.
            var p = element.Size / 2 + new Vector2D(element.Size.X * Math.Cos(angle) * element.InnerRadius, element.Size.Y * Math.Sin(angle) * element.InnerRadius) / 2 + element.Location;
            return element.ToExternalPoint(p);
        }

        public void SetControlPoint(DonutSlice element, Vector2D value)
        {
            Vector2D pp = element.ToInternalPoint(value) - element.Size / 2 - element.Location;
            var angl = Math.Atan2(pp.Y * element.Size.X, pp.X * element.Size.Y);
            Vector2D toEllipsePoint = new Vector2D(element.Size.X * Math.Cos(angl), element.Size.Y * Math.Sin(angl)) / 2;

            // Dividing by the ellipse radius in the same direction makes the ratio independent of
            // the aspect ratio: pp (25,0) against ellipse point (50,0) gives 0.5. The clamp keeps
            // the result within 0.01–1.
            var ratio = pp.Length / toEllipsePoint.Length;
            element.InnerRadius = ratio.Clamp(0.01, 1);
        }
    }
}
