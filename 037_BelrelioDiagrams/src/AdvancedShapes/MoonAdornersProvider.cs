/*
 * Gives moons one handle on the horizontal midline at X = width × RelativeR. Dragging the handle
 * divides the internal point by the size and stores the X fraction as the new RelativeR.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

using Belrelio;

namespace Belrelio.Diagrams.AdvancedShapes
{
  [AdornersProvider(typeof(Moon))]
  public class MoonAdornersProvider : AdornersProvider<Moon>
  {
    public override void GetAdorners(Moon element, IList<Adorner> adorners)
    {
      base.GetAdorners(element, adorners);
      this.AddAdornerPoint(adorners, element, this.GetControlPoint, this.SetControlPoint, "Location,Size,Rotation,R");
    }

    public Vector2D GetControlPoint(Moon element)
    {
      Vector2D p = element.Size.MultiplyComponents(new Vector2D(element.RelativeR, .5));
      return element.ToExternalCoords(p);
    }

    public void SetControlPoint(Moon element, Vector2D value)
    {
      // Square is checked before dividing by Size; if it is below 1E-09, RelativeR is left
      // unchanged.
      if (element.Square < 1E-09) return;
      element.RelativeR = element.ToInternalCoords(value).DivideComponents(element.Size).X;
    }
  }
}
