/*
 * After the base drop, gives a new UmlObjectLifeline an AbsoluteLineLength of 200.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
  [Initializer(typeof(UmlObjectLifeline))]
  public class UmlObjectLifelineInitializer : Initializer<UmlObjectLifeline>
  {
    public override void Drop(UmlObjectLifeline element, Vector2D point)
    {
      base.Drop(element, point);
      element.AbsoluteLineLength = 200;
    }
  }
}
