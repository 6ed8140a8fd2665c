/*
 * Adds five gear handles to the base adorners: inner radius, start angle, tooth count, notch width
 * and step width. Angles start at StartAngle − π/2 and advance in tooth steps of 2π/Sides, so each
 * handle sits on its own tooth. This keeps the handles from overlapping. Each setter computes the
 * drag's parametric angle with Atan2, scaling each axis by the other dimension. It then removes
 * the same offset its getter added. The notch and step handles measure their width from
 * StartAngle, so both must be read after the start angle is set.
 */
using System;
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Animations
{
    [AdornersProvider(typeof(Gear))]
    public class GearAdornersProvider : AdornersProvider<Gear>
    {
        public override void GetAdorners(Gear element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            this.AddAdornerPoint(adorners, element, GetRadius2ControlPoint, SetRadius2ControlPoint, "Location,Size,Rotation,StartAngle,Sides");
            this.AddAdornerPoint(adorners, element, GetRadiusControlPoint, SetRadiusControlPoint, "Location,Size,Rotation,StartAngle,Sides");
            this.AddAdornerPoint(adorners, element, GetSidesControlPoint, SetSidesControlPoint, "Location,Size,Rotation,StarAngle,Sides");
            this.AddAdornerPoint(adorners, element, GetNotchControlPoint, SetNotchControlPoint, "Location,Size,Rotation,StarAngle,Sides");
            this.AddAdornerPoint(adorners, element, GetStepControlPoint, SetStepControlPoint, "Location,Size,Rotation,StarAngle,Sides");
        }

        public Vector2D GetRadius2ControlPoint(Gear element)
        {
            // This handle is placed 1.5 tooth steps along, scaled inward by InnerRadius. With
            // Sides 8 it lies 67.5° past the base direction.
            var angle = element.StartAngle.ConvertToRadians() - Math.PI / 2 + 1.5 * Math.PI * 2 / element.Sides;
            var p = element.Size / 2 + new Vector2D(element.Size.X * Math.Cos(angle), element.Size.Y * Math.Sin(angle)) / 2 * element.InnerRadius + element.Location;
            return element.ToExternalPoint(p);
        }

        public void SetRadius2ControlPoint(Gear element, Vector2D value)
        {
            Vector2D pp = element.ToInternalPoint(value) - element.Size / 2 - element.Location;

            // Takes the parametric angle of the drag so the ratio is measured along the same
            // direction the pointer lies in.
            var angl = Math.Atan2(pp.Y * element.Size.X, pp.X * element.Size.Y);
            Vector2D toEllipsePoint = new Vector2D(element.Size.X * Math.Cos(angl), element.Size.Y * Math.Sin(angl)) / 2;

            var ratio = pp.Length / toEllipsePoint.Length;
            // Only the upper bound is enforced here; the ratio is applied as computed otherwise.
            element.InnerRadius = Math.Min(1, ratio);
        }

        public Vector2D GetRadiusControlPoint(Gear element)
        {
            // This handle lies on the outer ellipse one tooth step along. With Sides 8 it sits at
            // StartAngle − 90° + 45°.
            var angle = element.StartAngle.ConvertToRadians() - Math.PI / 2 + Math.PI * 2 / element.Sides;
            var p = element.Size / 2 + new Vector2D(element.Size.X * Math.Cos(angle), element.Size.Y * Math.Sin(angle)) / 2 + element.Location;
            return element.ToExternalPoint(p);
        }

        public void SetRadiusControlPoint(Gear element, Vector2D value)
        {
            Vector2D pp = element.ToInternalPoint(value) - element.Size / 2 - element.Location;

            // Adding π/2 and subtracting one tooth step undoes the getter's offset. As a result,
            // the dragged direction becomes the new StartAngle.
            var angl = Math.Atan2(pp.Y * element.Size.X, pp.X * element.Size.Y) + Math.PI / 2 - Math.PI * 2 / element.Sides;
            element.StartAngle = angl.ConvertToDegrees();
        }

        public Vector2D GetSidesControlPoint(Gear element)
        {
            // The handle moves straight down from the centre by Sides/48 of 0.9·Size.Y. At 24
            // sides that is 0.45·Size.Y, which stays inside the shape.
            var p = element.Size / 2 + new Vector2D(0, element.Sides * element.Size.Y * 0.9 / 48) + element.Location;
            return element.ToExternalPoint(p);
        }

        public void SetSidesControlPoint(Gear element, Vector2D value)
        {
            Vector2D pp = element.ToInternalPoint(value) - element.Size / 2 - element.Location;
            // This inverts the getter's mapping, truncates to an integer and clamps to 3–24.
            // Example: Size.Y 100 with pp.Y 15 gives 15·48/90 = 8 sides. A drag above the centre
            // yields 3.
            element.Sides = Math.Min(24, Math.Max(3, (int)(pp.Y * 48 / (element.Size.Y * 0.9))));
        }

        public Vector2D GetNotchControlPoint(Gear element)
        {
            var angle1 = element.StartAngle.ConvertToRadians() - Math.PI / 2 + Math.PI * 2 / element.Sides * 2;
            // NotchWidth is a fraction of half a tooth step. It offsets the handle from the point
            // two steps along.
            var angle2 = Math.PI / element.Sides * element.NotchWidth;
            var angle = angle1 + angle2;
            var p = element.Size / 2 + new Vector2D(element.Size.X * Math.Cos(angle), element.Size.Y * Math.Sin(angle)) / 2 + element.Location;
            return element.ToExternalPoint(p);
        }

        public void SetNotchControlPoint(Gear element, Vector2D value)
        {
            Vector2D pp = element.ToInternalPoint(value) - element.Size / 2 - element.Location;
            var angle3 = Math.Atan2(pp.Y * element.Size.X, pp.X * element.Size.Y) + Math.PI / 2 - Math.PI * 2 / element.Sides * 2;
            var start = element.StartAngle.ConvertToRadians();
            // IEEERemainder wraps the difference into ±π before Abs, so dragging either side of
            // the base point gives the same width.
            var angle4 = Math.Abs(Math.IEEERemainder(angle3 - start, Math.PI * 2));
            // Multiplying by Sides/π turns the angle into a fraction of half a tooth, then clamps
            // it to 0–1. Example: Sides 8 with an 11.25° offset gives 0.5.
            element.NotchWidth = (angle4 * element.Sides / Math.PI).Clamp(0, 1);
        }

        public Vector2D GetStepControlPoint(Gear element)
        {
            var angle1 = element.StartAngle.ConvertToRadians() - Math.PI / 2 + Math.PI * 2 / element.Sides * 2.5;
            var angle2 = Math.PI / element.Sides * element.StepWidth;
            var angle = angle1 + angle2;
            // The step handle starts 2.5 steps along and sits on the inner ellipse. In the setter
            // only its angle matters, not its distance from the centre.
            var p = element.Size / 2 + new Vector2D(element.Size.X * Math.Cos(angle), element.Size.Y * Math.Sin(angle)) / 2 * element.InnerRadius + element.Location;
            return element.ToExternalPoint(p);
        }

        public void SetStepControlPoint(Gear element, Vector2D value)
        {
            Vector2D pp = element.ToInternalPoint(value) - element.Size / 2 - element.Location;
            var angle3 = Math.Atan2(pp.Y * element.Size.X, pp.X * element.Size.Y) + Math.PI / 2 - Math.PI * 2 / element.Sides * 2.5;
            var start = element.StartAngle.ConvertToRadians();
            var angle4 = Math.Abs(Math.IEEERemainder(angle3 - start, Math.PI * 2));
            element.StepWidth = (angle4 * element.Sides / Math.PI).Clamp(0, 1);
        }
    }
}
