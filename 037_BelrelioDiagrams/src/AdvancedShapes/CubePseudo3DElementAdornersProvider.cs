/*
 * Gives pseudo-3D cubes a handle for their depth vector. The handle sits at the top-right corner
 * minus the depth vector, and dragging it solves that same relation for the new depth vector.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

using Belrelio;

namespace Belrelio.Diagrams.AdvancedShapes
{
  [AdornersProvider(typeof(CubePseudo3DElement))]
  public class CubePseudo3DElementAdornersProvider : AdornersProvider<CubePseudo3DElement>
  {
    public override void GetAdorners(CubePseudo3DElement element, IList<Adorner> adorners)
    {
      base.GetAdorners(element, adorners);
      this.AddAdornerPoint(adorners, element, this.GetControlPoint, this.SetControlPoint, "Location,Size,Rotation,DepthVector");
    }

    public Vector2D GetControlPoint(CubePseudo3DElement element)
    {
      Rectangle2D bounds = new Rectangle2D(Vector2D.Empty, element.Size);
      // Example: size (100, 60) and depth (20, -10) put the handle at internal (80, 10); the clamp
      // keeps the handle inside the element's own rectangle even when the depth vector points
      // outside it.
      return element.ToExternalCoords(bounds.Clamp(new Vector2D(element.Size.X, 0) - element.ActualDepthVector));
    }

    public void SetControlPoint(CubePseudo3DElement element, Vector2D value)
    { element.ActualDepthVector = new Vector2D(element.Size.X, 0) - element.ToInternalCoords(value); }
  }
}
