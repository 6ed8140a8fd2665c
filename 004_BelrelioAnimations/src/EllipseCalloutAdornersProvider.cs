/*
 * Adds three handles to rounded callouts: one for the corner radius and two for the left and right
 * control points. Every getter maps an element-space point to outside coordinates, and every
 * setter maps it back before writing the property. Control points are stored relative to Location.
 * Setters pull them into a rectangle inset by the effective corner radius, so they stay off the
 * rounded corners.
 */
using Belrelio.Drawing;
using System;
using System.Collections.Generic;

namespace Belrelio.Animations
{
    [AdornersProvider(typeof(RoundedCallout))]
    public class EllipseCalloutAdornersProvider : AdornersProvider<RoundedCallout>
    {
        public override void GetAdorners(RoundedCallout element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            this.AddAdornerPoint(adorners, element, GetCornerRadiusPoint, SetCornerRadiusPoint, "Location,Size,Rotation,RoundRadius");
            this.AddAdornerPoint(adorners, element, GetLeftControlPoint, SetLeftControlPoint, "Location,Size,Rotation,ControlPoint");
            this.AddAdornerPoint(adorners, element, GetRightControlPoint, SetRightControlPoint, "Location,Size,Rotation,ControlPoint");
        }

        private Vector2D GetCornerRadiusPoint(RoundedCallout element)
        {
            // The handle sits on the line y = Size.Y, offset horizontally from Location by
            // CornerRadius.
            return TransformTreeUtilities.PointToWorld(element, element.Location + new Vector2D(element.CornerRadius, element.Size.Y));
        }

        private void SetCornerRadiusPoint(RoundedCallout element, Vector2D point)
        {
            var p = TransformTreeUtilities.PointToElement(element, point);
            // Only the horizontal distance counts. Abs keeps the radius non-negative when the
            // handle is dragged to the left of Location.
            element.CornerRadius = Math.Abs(p.X - element.Location.X);
        }

        public Vector2D GetLeftControlPoint(RoundedCallout element)
        {
            return element.ToExternalPoint(element.LeftControlPoint + element.Location);
        }

        public void SetLeftControlPoint(RoundedCallout element, Vector2D value)
        {
            // The dragged point is made relative to Location and then clamped into the inner
            // rectangle before it is stored.
            element.LeftControlPoint = InnerRectangle(element).Clamp(element.ToInternalPoint(value) - element.Location);
        }

        public Vector2D GetRightControlPoint(RoundedCallout element)
        {
            return element.ToExternalPoint(element.RightControlPoint + element.Location);
        }

        public void SetRightControlPoint(RoundedCallout element, Vector2D value)
        {
            // This uses the same clamping as the left control point, so both points share one
            // allowed area.
            element.RightControlPoint = InnerRectangle(element).Clamp(element.ToInternalPoint(value) - element.Location);
        }

        private Rectangle2D InnerRectangle(RoundedCallout element)
        {
            // Example: Size (100,60) with EffectiveCornerRadius 10 gives origin (10,10), width 80
            // and height 40.
            return new Rectangle2D(element.EffectiveCornerRadius, element.EffectiveCornerRadius, element.Size.X - 2 * element.EffectiveCornerRadius, element.Size.Y - 2 * element.EffectiveCornerRadius);
        }
    }
}
