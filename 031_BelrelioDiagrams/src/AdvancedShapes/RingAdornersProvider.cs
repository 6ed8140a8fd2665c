using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams.AdvancedShapes;

/// <summary>
/// Defines the adorners provider for the <see cref="Ring"/>
/// </summary>
[AdornersProvider(typeof(Ring))]
public class RingAdornersProvider : AdornersProvider<Ring>
{
    /// <inheritdoc/>
    public override void GetAdorners(Ring element, IList<Adorner> adorners)
    {
        base.GetAdorners(element, adorners);
        // The width handle is pinned to the horizontal center of the top part of the box.
        AddAdornerPoint(adorners, element, GetControlPoint, SetControlPoint, "Location,Size,Rotation");
    }
    /// <summary>
    /// Gets the internal radius control point
    /// </summary>
    /// <param name="element">The element</param>
    /// <returns>A <see cref="Vector2D"/> structure</returns>
    public Vector2D GetControlPoint(Ring element) => element.ToExternalCoords(new(element.Size.X / 2, element.AbsoluteWidth));
    /// <summary>
    /// Sets the internal radius control point
    /// </summary>
    public void SetControlPoint(Ring element, Vector2D value)
    {
        // Only the vertical position is used, stored unclamped as AbsoluteWidth.
        element.AbsoluteWidth = element.ToInternalCoords(value).Y;
    }
}
