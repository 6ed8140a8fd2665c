using Belrelio.Drawing;
using System;
using System.Linq;
using System.Collections.Generic;

namespace Belrelio.Diagrams.AdvancedShapes;

/// <summary>
/// Defines the adorners provider for the <see cref="Gear"/>
/// </summary>
[AdornersProvider(typeof(Gear))]
public class GearAdornersProvider : AdornersProvider<Gear>
{
    /// <inheritdoc/>
    public override void GetAdorners(Gear element, IList<Adorner> adorners)
    {
        base.GetAdorners(element, adorners);
        AddAdornerPoint(adorners, element, GetRadius2ControlPoint, SetRadius2ControlPoint, "Location,Size,Rotation,StartAngle,Sides");
        AddAdornerPoint(adorners, element, GetRadiusControlPoint, SetRadiusControlPoint, "Location,Size,Rotation,StartAngle,Sides");
        AddAdornerPoint(adorners, element, GetSidesControlPoint, SetSidesControlPoint, "Location,Size,Rotation,StartAngle,Sides");
        AddAdornerPoint(adorners, element, GetNotchControlPoint, SetNotchControlPoint, "Location,Size,Rotation,StartAngle,Sides");
        AddAdornerPoint(adorners, element, GetStepControlPoint, SetStepControlPoint, "Location,Size,Rotation,StartAngle,Sides");
    }
    /// <summary>
    /// Gets the internal radius control point
    /// </summary>
    /// <param name="element">The element</param>
    /// <returns>A <see cref="Vector2D"/> structure</returns>
    public Vector2D GetRadius2ControlPoint(Gear element)
    {
        // Angle 0 maps to the top-center point (Size.X/2, 0), hence the -π/2. Each gear handle
        // sits at its own multiple of one side step 2π/Sides so they do not overlap: here 1.5
        // steps (with 6 sides that is 90°).
        double angle = element.StartAngle.ConvertToRadians() - Math.PI / 2 + 1.5 * Math.PI * 2 / element.Sides;
        // Point on the ellipse inscribed in the box, scaled by RelativeInnerRadius so it lands on
        // the inner rim.
        var point = (element.Size / 2) + new Vector2D(element.Size.X * Math.Cos(angle), element.Size.Y * Math.Sin(angle)) / 2 * element.RelativeInnerRadius;
        return element.ToExternalCoords(point);
    }
    /// <summary>
    /// Sets the internal radius control point
    /// </summary>
    /// <param name="element">The element</param>
    /// <param name="value">A <see cref="Vector2D"/> structure</param>
    public void SetRadius2ControlPoint(Gear element, Vector2D value)
    {
        // Work relative to the box center, which matches the ellipse center used by the getter.
        Vector2D point = element.ToInternalCoords(value) - element.Size / 2;
        // Multiplying Y by Size.X and X by Size.Y undoes the ellipse stretch before Atan2. This
        // recovers the parametric angle of the handle.
        double angle = Math.Atan2(point.Y * element.Size.X, point.X * element.Size.Y);
        Vector2D mul = new(element.Size.X * Math.Cos(angle), element.Size.Y * Math.Sin(angle));
        mul = mul / 2;
        // Ratio of drag distance to the ellipse radius at that angle. It is capped at 1 so the
        // inner radius never exceeds the outer rim.
        element.RelativeInnerRadius = Math.Min(1d, point.Length / mul.Length);
    }
    /// <summary>
    /// Gets the external radius control point
    /// </summary>
    /// <param name="element">The element</param>
    /// <returns>A <see cref="Vector2D"/> structure</returns>
    public Vector2D GetRadiusControlPoint(Gear element)
    {
        // The outer handle sits one side step past the start angle, on the rim itself.
        double angle = element.StartAngle.ConvertToRadians() - Math.PI / 2 + Math.PI * 2 / element.Sides;
        var point = (element.Size / 2) + new Vector2D(element.Size.X * Math.Cos(angle), element.Size.Y * Math.Sin(angle)) / 2;
        return element.ToExternalCoords(point);
    }
    /// <summary>
    /// Sets the external radius control point
    /// </summary>
    /// <param name="element">The element</param>
    /// <param name="value">A <see cref="Vector2D"/> structure</param>
    public void SetRadiusControlPoint(Gear element, Vector2D value)
    {
        Vector2D point = element.ToInternalCoords(value) - element.Size / 2;
        // Dragging this handle rotates the gear by rewriting StartAngle; it does not change any
        // radius.
        element.StartAngle = (Math.Atan2(point.Y * element.Size.X, point.X * element.Size.Y) + Math.PI / 2 - Math.PI * 2 / element.Sides).ConvertToDegrees();
    }
    /// <summary>
    /// Gets the sides control point
    /// </summary>
    /// <param name="element">The element</param>
    /// <returns>A <see cref="Vector2D"/> structure</returns>
    public Vector2D GetSidesControlPoint(Gear element)
    {
        // Side count maps linearly to an offset below the center. For example, 12 sides with
        // Size.Y 100 gives 12 * 90 / 48 = 22.5.
        Vector2D point = (element.Size / 2) + new Vector2D(0, element.Sides * element.Size.Y * 0.9 / 48.0);
        return element.ToExternalCoords(point);
    }
    /// <summary>
    /// Sets the sides control point
    /// </summary>
    /// <param name="element">The element</param>
    /// <param name="value">A <see cref="Vector2D"/> structure</param>
    public void SetSidesControlPoint(Gear element, Vector2D value)
    {
        Vector2D point = element.ToInternalCoords(value) - element.Size / 2;
        // Inverse of the getter, truncated to int and clamped to 3..24. At 24 sides the handle
        // sits 0.45 * Size.Y below center, still inside the box.
        element.Sides = Math.Min(24, Math.Max(3, (int)((point.Y * 48.0) / (element.Size.Y * 0.9))));
    }
    /// <summary>
    /// Gets the notches control point
    /// </summary>
    /// <param name="element">The element</param>
    /// <returns>A <see cref="Vector2D"/> structure</returns>
    public Vector2D GetNotchControlPoint(Gear element)
    {
        double angle = element.StartAngle.ConvertToRadians() - Math.PI / 2 + 2 * Math.PI * 2 / element.Sides;
        // NotchWidth 1 spans half a side step (π/Sides); 0 puts the handle on the two-step mark.
        double offset = Math.PI / element.Sides * element.NotchWidth;
        double endangle = angle + offset;
        var point = (element.Size / 2) + new Vector2D(element.Size.X * Math.Cos(endangle), element.Size.Y * Math.Sin(endangle)) / 2;
        return element.ToExternalCoords(point);
    }
    /// <summary>
    /// Sets the notch control point
    /// </summary>
    /// <param name="element">The element</param>
    /// <param name="value">A <see cref="Vector2D"/> structure</param>
    public void SetNotchControlPoint(Gear element, Vector2D value)
    {
        Vector2D point = element.ToInternalCoords(value) - element.Size / 2;
        double endangle = Math.Atan2(point.Y * element.Size.X, point.X * element.Size.Y) + Math.PI / 2 - 2 * Math.PI * 2 / element.Sides;
        double startangle = element.StartAngle.ConvertToRadians();
        // Abs makes a drag to either side of the mark give the same width. The result is then
        // normalised by π/Sides and clamped to 0..1.
        double offset = Math.Abs(Math.IEEERemainder(endangle - startangle, Math.PI * 2));
        element.NotchWidth = MathUtilities.Clamp(offset * element.Sides / Math.PI, 0d, 1d);
    }
    /// <summary>
    /// Gets the step control point
    /// </summary>
    /// <param name="element">The element</param>
    /// <returns>A <see cref="Vector2D"/> structure</returns>
    public Vector2D GetStepControlPoint(Gear element)
    {
        // Same scheme as the notch, but at 2.5 steps and on the inner rim.
        double angle = element.StartAngle.ConvertToRadians() - Math.PI / 2 + 2.5 * Math.PI * 2 / element.Sides;
        double offset = Math.PI / element.Sides * element.StepWidth;
        double endangle = angle + offset;
        var point = (element.Size / 2) + new Vector2D(element.Size.X * Math.Cos(endangle), element.Size.Y * Math.Sin(endangle)) / 2 * element.RelativeInnerRadius;
        return element.ToExternalCoords(point);
    }
    /// <summary>
    /// Sets the step control point
    /// </summary>
    /// <param name="element">The element</param>
    /// <param name="value">A <see cref="Vector2D"/> structure</param>
    public void SetStepControlPoint(Gear element, Vector2D value)
    {
        Vector2D point = element.ToInternalCoords(value) - element.Size / 2;
        double endangle = Math.Atan2(point.Y * element.Size.X, point.X * element.Size.Y) + Math.PI / 2 - 2.5 * Math.PI * 2 / element.Sides;
        double startangle = element.StartAngle.ConvertToRadians();
        double offset = Math.Abs(Math.IEEERemainder(endangle - startangle, Math.PI * 2));
        // Width is normalised by π/Sides and clamped to 0..1, mirroring the notch handle.
        element.StepWidth = MathUtilities.Clamp(offset * element.Sides / Math.PI, 0d, 1d);
    }
}
