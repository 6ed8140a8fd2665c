using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams.AdvancedShapes;

/// <summary>
/// Defines the adorners provider for the <see cref="Hexagon"/>
/// </summary>
[AdornersProvider(typeof(Hexagon))]
public class HexagonAdornersProvider : AdornersProvider<Hexagon>
{
    /// <inheritdoc/>
    public override void GetAdorners(Hexagon element, IList<Adorner> adorners)
    {
        base.GetAdorners(element, adorners);
        // A single handle rides the top edge.
        AddAdornerPoint(adorners, element, GetControlPoint, SetControlPoint, "Location,Size,Rotation");
    }
    /// <summary>
    /// Gets the X point, that is translated to the <see cref="Hexagon.RelativeDisplacement"/> property
    /// </summary>
    /// <param name="element">The element</param>
    /// <returns>A <see cref="Vector2D"/> structure</returns>
    public Vector2D GetControlPoint(Hexagon element) => element.ToExternalCoords(new(element.Size.X * element.RelativeDisplacement, 0));
    /// <summary>
    /// Sets the <see cref="Hexagon.RelativeDisplacement"/> with the provide point
    /// </summary>
    /// <param name="element">The element</param>
    /// <param name="value">A <see cref="Vector2D"/> structure</param>
    public void SetControlPoint(Hexagon element, Vector2D value)
    {
        // Skipped for near-zero width to avoid dividing by it; the old value stays.
        if (element.Size.X < 1e-9)
        {
            return;
        }

        Vector2D point = element.ToInternalCoords(value);
        // The ratio to the width is stored unclamped.
        element.RelativeDisplacement = point.X / element.Size.X;
    }
}
