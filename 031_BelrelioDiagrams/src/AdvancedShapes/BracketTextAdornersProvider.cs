using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams.AdvancedShapes;

/// <summary>
/// Defines the adorners provider for the <see cref="BracketText"/>
/// </summary>
[AdornersProvider(typeof(BracketText))]
public class BracketTextAdornersProvider : AdornersProvider<BracketText>
{
    /// <inheritdoc/>
    public override void GetAdorners(BracketText element, IList<Adorner> adorners)
    {
        base.GetAdorners(element, adorners);
        // The callout handle is offered only while IsCallout holds.
        AddAdornerPoint(adorners, element, GetCalloutControlPoint, SetCalloutControlPoint, "Location,Size,Rotation", () => element.IsCallout, nameof(element.IsCallout));
        // The width handle also depends on CalloutPoint, so it is listed as a dependency.
        AddAdornerPoint(adorners, element, GetBracketWidthControlPoint, SetBracketWidthControlPoint, "Location,Size,Rotation,BracketWidth,CalloutPoint");
    }
    /// <inheritdoc/>
    public override void GetConnectAdorners(BracketText element, IList<Adorner> adorners)
    {
        // empty
    }
    /// <summary>
    /// Gets the callout control point
    /// </summary>
    /// <param name="element">The element</param>
    /// <returns>A <see cref="Vector2D"/> structure</returns>
    public Vector2D GetCalloutControlPoint(BracketText element) => element.ToExternalCoords(element.ActualCalloutPoint);
    /// <summary>
    /// Sets the the callout control point
    /// </summary>
    /// <param name="element">The element</param>
    public void SetCalloutControlPoint(BracketText element, Vector2D value)
    {
        // The point is stored in internal coordinates, so it follows the shape when it moves or
        // rotates.
        element.ActualCalloutPoint = element.ToInternalCoords(value);
    }
    /// <summary>
    /// Gets the bracket width control point
    /// </summary>
    /// <param name="element">The element</param>
    /// <returns>A <see cref="Vector2D"/> structure</returns>
    public Vector2D GetBracketWidthControlPoint(BracketText element) => element.ToExternalCoords(new(element.LeftExist ? element.AbsoluteBracketWidth : element.Size.X - element.AbsoluteBracketWidth, element.Size.Y));
    /// <summary>
    /// Sets the bracket width control point
    /// </summary>
    /// <param name="element">The element</param>
    /// <param name="value">A <see cref="Vector2D"/> structure</param>
    public void SetBracketWidthControlPoint(BracketText element, Vector2D value)
    {
        // Width is measured from the left edge when LeftExist holds, otherwise from the right
        // edge. This mirrors the getter.
        element.AbsoluteBracketWidth = element.LeftExist ? element.ToInternalCoords(value).X : element.Size.X - element.ToInternalCoords(value).X;
    }
}
