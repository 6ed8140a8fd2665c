/*
 * Sets the style of a new hitch. When it is drawn, it is sized between the two drag points; on a
 * drop, it is centred on the point and its width and thickness are enlarged.
 */
namespace Belrelio.Diagrams.FloorPlans
{
  using Belrelio.Drawing;

  [Initializer(typeof(FloorPlanHitch))]
  public class FloorPlanHitchInitializer : Initializer<FloorPlanHitch>
  {
    public override void InitProperties(FloorPlanHitch element)
    {
      base.InitProperties(element);
      element.StyleName = "Normal";
    }

    public override void InitPosition(FloorPlanHitch element, Vector2D startPoint, Vector2D endPoint)
    {
      base.InitPosition(element, startPoint, endPoint);
      // Drawing from (0,0) to (10,0) gives Center (5,0) and AbsoluteWidth 10.
      element.Center = (startPoint + endPoint) / 2.0;
      element.AbsoluteWidth = (startPoint - endPoint).Length;
    }

    public override void Drop(FloorPlanHitch element, Vector2D point)
    {
      base.Drop(element, point);
      element.Center = point;
      // Multiplies whatever width and thickness the element already has, by 2.5 and by 4.
      element.AbsoluteWidth *= 2.5;
      element.Thickness *= 4;
    }
  }
}
