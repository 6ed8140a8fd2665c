using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams.AdvancedShapes;

/// <summary>
/// Defines the adorners provider for the <see cref="Heptagon"/>
/// </summary>
[AdornersProvider(typeof(Heptagon))]
public class HeptagonAdornersProvider : AdornersProvider<Heptagon>
{
    /// <inheritdoc/>
    public override void GetAdorners(Heptagon element, IList<Adorner> adorners)
    {
        base.GetAdorners(element, adorners);
        // The X handle rides the bottom edge and the Y handle the left edge.
        AddAdornerPoint(adorners, element, GetXControlPoint, SetXControlPoint, "Location,Size,Rotation");
        AddAdornerPoint(adorners, element, GetYControlPoint, SetYControlPoint, "Location,Size,Rotation");
    }
    /// <summary>
    /// Gets the X point, that is translated to the <see cref="Heptagon.RelativeDisplacementX"/> property
    /// </summary>
    /// <param name="element">The element</param>
    /// <returns>A <see cref="Vector2D"/> structure</returns>
    public Vector2D GetXControlPoint(Heptagon element) => element.ToExternalCoords(new(element.Size.X * element.RelativeDisplacementX, element.Size.Y));
    /// <summary>
    /// Sets the <see cref="Heptagon.RelativeDisplacementX"/> with the provide point
    /// </summary>
    /// <param name="element">The element</param>
    /// <param name="value">A <see cref="Vector2D"/> structure</param>
    public void SetXControlPoint(Heptagon element, Vector2D value)
    {
        // Skipped for near-zero width to avoid dividing by it; the old value stays.
        if (element.Size.X < 1e-9)
        {
            return;
        }

        Vector2D point = element.ToInternalCoords(value);
        // The ratio to the width is stored unclamped.
        element.RelativeDisplacementX = point.X / element.Size.X;
    }
    /// <summary>
    /// Gets the Y point, that is translated to the <see cref="Heptagon.RelativeDisplacementY"/> property
    /// </summary>
    /// <param name="element">The element</param>
    /// <returns>A <see cref="Vector2D"/> structure</returns>
    public Vector2D GetYControlPoint(Heptagon element) => element.ToExternalCoords(new(0, element.Size.Y * element.RelativeDisplacementY));
    /// <summary>
    /// Sets the <see cref="Heptagon.RelativeDisplacementY"/> with the provide point
    /// </summary>
    /// <param name="element">The element</param>
    /// <param name="value">A <see cref="Vector2D"/> structure</param>
    public void SetYControlPoint(Heptagon element, Vector2D value)
    {
        // Skipped for near-zero height to avoid dividing by it.
        if (element.Size.Y < 1e-9)
        {
            return;
        }

        Vector2D point = element.ToInternalCoords(value);
        // The ratio to the height is stored unclamped.
        element.RelativeDisplacementY = point.Y / element.Size.Y;
    }
}
