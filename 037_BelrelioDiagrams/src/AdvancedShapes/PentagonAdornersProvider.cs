/*
 * Gives pentagons two handles that edit relative displacements. One sits on the bottom edge at X =
 * width × RelativeDisplacementX, the other on the left edge at Y = height × RelativeDisplacementY.
 * Each setter divides the dragged internal coordinate by the matching size to get the new
 * fraction.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

using Belrelio;

namespace Belrelio.Diagrams.AdvancedShapes
{
  [AdornersProvider(typeof(Pentagon))]
  public class PentagonAdornersProvider : AdornersProvider<Pentagon>
  {
    public override void GetAdorners(Pentagon element, IList<Adorner> adorners)
    { 
      base.GetAdorners(element, adorners);
      this.AddAdornerPoint(adorners, element, this.GetXControlPoint, this.SetXControlPoint, "Location,Size,Rotation");
      this.AddAdornerPoint(adorners, element, this.GetYControlPoint, this.SetYControlPoint, "Location,Size,Rotation");
    }

    #region X adorner

    /// <summary>
    /// Example: width 80 and RelativeDisplacementX 0.25 put the handle at internal (20, height).
    /// </summary>
    public Vector2D GetXControlPoint(Pentagon element)
    { return element.ToExternalCoords(new Vector2D(element.Size.X * element.RelativeDisplacementX, element.Size.Y)); }

    public void SetXControlPoint(Pentagon element, Vector2D value)
    {
      Vector2D size = element.Size;
      // A width below 1E-09 would make the division below infinite or NaN, so the drag is ignored.
      if (size.X < 1E-09) return;
      element.RelativeDisplacementX = element.ToInternalCoords(value).X / element.Size.X;
    }

    #endregion

    #region Y adorner

    public Vector2D GetYControlPoint(Pentagon element)
    { return element.ToExternalCoords(new Vector2D(0, element.Size.Y * element.RelativeDisplacementY)); }

    public void SetYControlPoint(Pentagon element, Vector2D value)
    {
      Vector2D size = element.Size;
      // The same guard as for X, applied to the height before dividing.
      if (size.Y < 1E-09) return;
      element.RelativeDisplacementY = element.ToInternalCoords(value).Y / element.Size.Y;
    }

    #endregion
  }
}
