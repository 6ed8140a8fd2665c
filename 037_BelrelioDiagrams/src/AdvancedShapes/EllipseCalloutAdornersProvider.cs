/*
 * Adds three point handles to ellipse callouts on top of the base adorners. One runs along the
 * bottom edge, and its X sets the absolute round radius. The other two move the left and right
 * control points, and each drop is clamped into a rectangle inset from every side by that radius.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

using Belrelio;

namespace Belrelio.Diagrams.AdvancedShapes
{
  [AdornersProvider(typeof(EllipseCallout))]
  public class EllipseCalloutAdornersProvider : AdornersProvider<EllipseCallout>
  {
    public override void GetAdorners(EllipseCallout element, IList<Adorner> adorners)
    {
      base.GetAdorners(element, adorners);
      this.AddAdornerPoint(adorners, element, this.GetRoundControlPoint, this.SetRoundControlPoint, "Location,Size,Rotation,RoundRadius");
      this.AddAdornerPoint(adorners, element, this.GetLeftControlPoint, this.SetLeftControlPoint, "Location,Size,Rotation,ControlPoint");
      this.AddAdornerPoint(adorners, element, this.GetRightControlPoint, this.SetRightControlPoint, "Location,Size,Rotation,ControlPoint");
    }

    public Vector2D GetRoundControlPoint(EllipseCallout element)
    { return element.ToExternalCoords(new Vector2D(element.AbsoluteRoundRadius, element.Size.Y)); }

    /// <summary>
    /// Only the X of the dragged point is used, so the handle stays on the bottom edge, where the
    /// getter puts its Y at the element's height.
    /// </summary>
    public void SetRoundControlPoint(EllipseCallout element, Vector2D value)
    { element.AbsoluteRoundRadius = element.ToInternalCoords(value).X; }

    public Vector2D GetLeftControlPoint(EllipseCallout element)
    { return element.ToExternalCoords(element.LeftControlPoint); }

    public void SetLeftControlPoint(EllipseCallout element, Vector2D value)
    { element.LeftControlPoint = this.InnerRectangle(element).Clamp(element.ToInternalCoords(value)); }

    public Vector2D GetRightControlPoint(EllipseCallout element)
    { return element.ToExternalCoords(element.RightControlPoint); }

    public void SetRightControlPoint(EllipseCallout element, Vector2D value)
    { element.RightControlPoint = this.InnerRectangle(element).Clamp(element.ToInternalCoords(value)); }


    /// <summary>
    /// Example: size (200, 100) and radius 20 give the rectangle (20, 20, 160, 60). The rectangle
    /// follows the radius current at drag time, and control points set earlier are not clamped
    /// again when the radius later changes.
    /// </summary>
    Rectangle2D InnerRectangle(EllipseCallout element)
    { return new Rectangle2D(element.AbsoluteRoundRadius, element.AbsoluteRoundRadius, element.Size.X - 2 * element.AbsoluteRoundRadius, element.Size.Y - 2 * element.AbsoluteRoundRadius); }
  }
}
