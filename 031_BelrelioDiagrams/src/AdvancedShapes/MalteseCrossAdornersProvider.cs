using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams.AdvancedShapes;

/// <summary>
/// Defines the adorners provider for the <see cref="MalteseCross"/>
/// </summary>
[AdornersProvider(typeof(MalteseCross))]
public class MalteseCrossAdornersProvider : AdornersProvider<MalteseCross>
{
    /// <inheritdoc/>
    public override void GetAdorners(MalteseCross element, IList<Adorner> adorners)
    {
        base.GetAdorners(element, adorners);
        // The two displacement handles work as on the Greek cross; the third edits the bowl.
        AddAdornerPoint(adorners, element, GetDisplacementXControlPoint, SetDisplacementXControlPoint, "Location,Size,Rotation,DisplacementX");
        AddAdornerPoint(adorners, element, GetDisplacementYControlPoint, SetDisplacementYControlPoint, "Location,Size,Rotation,DisplacementY");
        AddAdornerPoint(adorners, element, GetBowlControlPoint, SetBowlControlPoint, "Location,Size,Rotation,Bowl");
    }
    /// <summary>
    /// Gets the Displacement X point, that is translated to the <see cref="MalteseCross.AbsoluteDisplacementX"/> property
    /// </summary>
    /// <param name="element">The element</param>
    /// <returns>A <see cref="Vector2D"/> structure</returns>
    public Vector2D GetDisplacementXControlPoint(MalteseCross element) => element.ToExternalCoords(new(element.AbsoluteDisplacementX, 0));
    /// <summary>
    /// Sets the <see cref="MalteseCross.AbsoluteDisplacementX"/> with the provide point
    /// </summary>
    /// <param name="element">The element</param>
    /// <param name="value">A <see cref="Vector2D"/> structure</param>
    public void SetDisplacementXControlPoint(MalteseCross element, Vector2D value)
    {
        // The raw internal X becomes the displacement, without clamping.
        Vector2D point = element.ToInternalCoords(value);
        element.AbsoluteDisplacementX = point.X;
    }
    /// <summary>
    /// Gets the Displacement Y point, that is translated to the <see cref="MalteseCross.AbsoluteDisplacementY"/> property
    /// </summary>
    /// <param name="element">The element</param>
    /// <returns>A <see cref="Vector2D"/> structure</returns>
    public Vector2D GetDisplacementYControlPoint(MalteseCross element) => element.ToExternalCoords(new(0, element.AbsoluteDisplacementY));
    /// <summary>
    /// Sets the <see cref="MalteseCross.AbsoluteDisplacementY"/> with the provide point
    /// </summary>
    /// <param name="element">The element</param>
    /// <param name="value">A <see cref="Vector2D"/> structure</param>
    public void SetDisplacementYControlPoint(MalteseCross element, Vector2D value)
    {
        // Only the Y component of the drag is kept; X is ignored.
        Vector2D point = element.ToInternalCoords(value);
        element.AbsoluteDisplacementY = point.Y;
    }
    /// <summary>
    /// The bowl handle is pinned to the horizontal center, with its height given as a fraction of
    /// Size.Y.
    /// </summary>
    public Vector2D GetBowlControlPoint(MalteseCross element) => element.ToExternalCoords(new(element.Size.X / 2, element.Size.Y * element.RelativeBowl));
    public void SetBowlControlPoint(MalteseCross element, Vector2D value)
    {
        Vector2D point = element.ToInternalCoords(value);
        // Skipped for near-zero height so the division cannot blow up; the old bowl value is kept.
        if (element.Size.Y > 1e-9)
        {
            // The ratio is not clamped, so it can fall outside 0..1.
            element.RelativeBowl = point.Y / element.Size.Y;
        }
    }
}
