using Belrelio.Drawing;
using System;
using System.Collections.Generic;

namespace Belrelio.Diagrams.AdvancedShapes;

/// <summary>
/// Defines the adorners provider for the <see cref="MultiArrow"/>
/// </summary>
[AdornersProvider(typeof(MultiArrow))]
public class MultiArrowAdornersProvider : AdornersProvider<MultiArrow>
{
    /// <inheritdoc/>
    public override void GetAdorners(MultiArrow element, IList<Adorner> adorners)
    {
        base.GetAdorners(element, adorners);
        // Both handles list RaysVector and HeadVector, because the head handle's position depends
        // on the rays.
        AddAdornerPoint(adorners, element, GetHeadControlPoint, SetHeadControlPoint, "Location,Size,Rotation,RaysVector,HeadVector");
        AddAdornerPoint(adorners, element, GetRaysControlPoint, SetRaysControlPoint, "Location,Size,Rotation,RaysVector,HeadVector");
    }
    /// <summary>
    /// Gets the head control points
    /// </summary>
    /// <param name="element">The element</param>
    /// <returns>A <see cref="Vector2D"/> structure</returns>
    public Vector2D GetHeadControlPoint(MultiArrow element) => element.ToExternalCoords(new((element.Size.X - element.AbsoluteRaysVector.X) / 2 - element.AbsoluteHeadVector.X, element.AbsoluteHeadVector.Y));
    /// <summary>
    /// Set the head control points
    /// </summary>
    /// <param name="element">The element</param>
    /// <param name="value">A new position of control point</param>
    public void SetHeadControlPoint(MultiArrow element, Vector2D value)
    {
        // The head may only move within the top-left quarter, bounded by the rays corner.
        Rectangle2D limit = new(Vector2D.Empty, new((element.Size.X - element.AbsoluteRaysVector.X) / 2, (element.Size.Y - element.AbsoluteRaysVector.Y) / 2));
        Vector2D point = limit.Clamp(element.ToInternalCoords(value));
        // The head vector is measured back from the point (rays corner X, 0). A drag to that point
        // gives a zero vector.
        element.AbsoluteHeadVector = new Vector2D((element.Size.X - element.AbsoluteRaysVector.X) / 2, 0) - point;
    }
    /// <summary>
    /// Gets the rays control points
    /// </summary>
    /// <param name="element">The element</param>
    /// <returns>A <see cref="Vector2D"/> structure</returns>
    public Vector2D GetRaysControlPoint(MultiArrow element) => element.ToExternalCoords(new((element.Size.X - element.AbsoluteRaysVector.X) / 2, (element.Size.Y - element.AbsoluteRaysVector.Y) / 2));
    /// <summary>
    /// Sets the rays control point
    /// </summary>
    /// <param name="element">The element</param>
    /// <param name="value">A new position of control point</param>
    public void SetRaysControlPoint(MultiArrow element, Vector2D value)
    {
        Vector2D point = element.ToInternalCoords(value);
        // Abs makes the rays symmetric about the center, whichever quadrant the drag is in.
        double newvalX = Math.Abs(point.X - element.Size.X / 2);
        double newvalY = Math.Abs(point.Y - element.Size.Y / 2);
        // Doubled because the drag gives half the full rays span.
        element.AbsoluteRaysVector = new Vector2D(newvalX, newvalY) * 2;
    }
}
