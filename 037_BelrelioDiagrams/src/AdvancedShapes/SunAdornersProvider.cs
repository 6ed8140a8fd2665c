/*
 * Gives suns one handle on the horizontal midline at X = width × (0.5 − 0.5 × RelativeR1), so the
 * handle moves left from the centre as R1 grows.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

using Belrelio;

namespace Belrelio.Diagrams.AdvancedShapes
{
  [AdornersProvider(typeof(Sun))]
  public class SunAdornersProvider : AdornersProvider<Sun>
  {
    public override void GetAdorners(Sun element, IList<Adorner> adorners)
    {
      base.GetAdorners(element, adorners);
      this.AddAdornerPoint(adorners, element, this.GetControlPoint, this.SetControlPoint, "Location,Size,Rotation,R1");
    }

    public Vector2D GetControlPoint(Sun element)
    {
      Vector2D p = element.Size.MultiplyComponents(new Vector2D(.5 - .5 * element.RelativeR1, .5));
      return element.ToExternalCoords(p);
    }

    public void SetControlPoint(Sun element, Vector2D value)
    {
      if (element.Square < 1E-09) return;
      // This inverts the getter. Example: width 100 and a dragged X of 20 give (0.5 − 0.2) × 2 =
      // 0.6, and the getter then places the handle at 100 × (0.5 − 0.3) = 20.
      element.RelativeR1 = (.5 - element.ToInternalCoords(value).DivideComponents(element.Size).X) * 2;
    }
  }
}
