using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams.AdvancedShapes;

/// <summary>
/// Defines the adorners provider for the <see cref="GreekCross"/>
/// </summary>
[AdornersProvider(typeof(GreekCross))]
public class GreekCrossAdornersProvider : AdornersProvider<GreekCross>
{
    /// <inheritdoc/>
    public override void GetAdorners(GreekCross element, IList<Adorner> adorners)
    {
        base.GetAdorners(element, adorners);
        // X handle rides the top edge and Y handle the left edge; each drag only changes its own
        // displacement.
        AddAdornerPoint(adorners, element, GetDisplacementXControlPoint, SetDisplacementXControlPoint, "Location,Size,Rotation,DisplacementX");
        AddAdornerPoint(adorners, element, GetDisplacementYControlPoint, SetDisplacementYControlPoint, "Location,Size,Rotation,DisplacementY");
    }
    /// <summary>
    /// Gets the Displacement X point, that is translated to the <see cref="GreekCross.AbsoluteDisplacementX"/> property
    /// </summary>
    /// <param name="element">The element</param>
    /// <returns>A <see cref="Vector2D"/> structure</returns>
    public Vector2D GetDisplacementXControlPoint(GreekCross element) => element.ToExternalCoords(new(element.AbsoluteDisplacementX, 0));
    /// <summary>
    /// Sets the <see cref="GreekCross.AbsoluteDisplacementX"/> with the provide point
    /// </summary>
    /// <param name="element">The element</param>
    /// <param name="value">A <see cref="Vector2D"/> structure</param>
    public void SetDisplacementXControlPoint(GreekCross element, Vector2D value)
    {
        // The internal coordinate is stored as is, with no clamping against Size.
        Vector2D point = element.ToInternalCoords(value);
        element.AbsoluteDisplacementX = point.X;
    }
    /// <summary>
    /// Gets the Displacement Y point, that is translated to the <see cref="GreekCross.AbsoluteDisplacementY"/> property
    /// </summary>
    /// <param name="element">The element</param>
    /// <returns>A <see cref="Vector2D"/> structure</returns>
    public Vector2D GetDisplacementYControlPoint(GreekCross element) => element.ToExternalCoords(new(0, element.AbsoluteDisplacementY));
    /// <summary>
    /// Sets the <see cref="GreekCross.AbsoluteDisplacementY"/> with the provide point
    /// </summary>
    /// <param name="element">The element</param>
    /// <param name="value">A <see cref="Vector2D"/> structure</param>
    public void SetDisplacementYControlPoint(GreekCross element, Vector2D value)
    {
        // Only the Y component of the drag is kept; X is ignored.
        Vector2D point = element.ToInternalCoords(value);
        element.AbsoluteDisplacementY = point.Y;
    }
}
