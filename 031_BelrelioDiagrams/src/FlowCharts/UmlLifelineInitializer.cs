/*
 * Sets up a new UmlLifeline. It gets the "Connection" style and, when drawn, takes the given ends.
 * When dropped it spans a vertical 120-unit line centred on the drop point, for example (100,100)
 * gives (100,40) to (100,160).
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
  [Initializer(typeof(UmlLifeline))]
  public class UmlLifelineInitializer : Initializer<UmlLifeline>
  {
    public override void InitProperties(UmlLifeline element)
    {
      base.InitProperties(element);
      element.StyleName = "Connection";
    }

    public override void InitPosition(UmlLifeline element, Vector2D startPoint, Vector2D endPoint)
    {
      base.InitPosition(element, startPoint, endPoint);
      element.StartPoint = startPoint;
      element.EndPoint = endPoint;
    }

    public override void Drop(UmlLifeline element, Vector2D point)
    {
      base.Drop(element, point);
      element.StartPoint = point - new Vector2D(0, 60);
      element.EndPoint = point + new Vector2D(0, 60);
      // The reset comes after both ends are set, in the same order as the transformer's
      // SetLogicalBounds.
      element.ResetControlPoints();
    }
  }
}
