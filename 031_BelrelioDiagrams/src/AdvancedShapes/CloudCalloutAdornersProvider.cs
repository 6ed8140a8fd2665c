using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams.AdvancedShapes;

/// <summary>
/// Defines the adorners provider for the <see cref="CloudCallout"/>
/// </summary>
[AdornersProvider(typeof(CloudCallout))]
public class CloudCalloutAdornersProvider : AdornersProvider<CloudCallout>
{
    /// <inheritdoc/>
    public override void GetAdorners(CloudCallout element, IList<Adorner> adorners)
    {
        base.GetAdorners(element, adorners);
        // Each handle edits its own point, stored in internal coordinates.
        AddAdornerPoint(adorners, element, GetFirstControlPoint, SetFirstControlPoint, "Location,Size,Rotation,FirstControlPoint");
        AddAdornerPoint(adorners, element, GetSecondControlPoint, SetSecondControlPoint, "Location,Size,Rotation,SecondControlPoint");
    }
    /// <summary>
    /// Gets the first control point
    /// </summary>
    /// <param name="element">The element</param>
    /// <returns>A <see cref="Vector2D"/> structure</returns>
    public Vector2D GetFirstControlPoint(CloudCallout element) => element.ToExternalCoords(element.AbsoluteFirstControlPoint);
    /// <summary>
    /// Sets the first control point
    /// </summary>
    /// <param name="element">The element</param>
    public void SetFirstControlPoint(CloudCallout element, Vector2D value)
    {
        // Stored as is, without clamping to the box.
        element.AbsoluteFirstControlPoint = element.ToInternalCoords(value);
    }
    /// <summary>
    /// Gets the second control point
    /// </summary>
    /// <param name="element">The element</param>
    /// <returns>A <see cref="Vector2D"/> structure</returns>
    public Vector2D GetSecondControlPoint(CloudCallout element) => element.ToExternalCoords(element.AbsoluteSecondControlPoint);
    /// <summary>
    /// Sets the second control point
    /// </summary>
    /// <param name="element">The element</param>
    public void SetSecondControlPoint(CloudCallout element, Vector2D value)
    {
        // Stored as is, without clamping to the box.
        element.AbsoluteSecondControlPoint = element.ToInternalCoords(value);
    }
}
