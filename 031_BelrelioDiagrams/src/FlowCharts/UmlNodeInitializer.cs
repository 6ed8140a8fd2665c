/*
 * After the base drop, triples the node's AbsoluteControlPoint, so that (10,-5) becomes (30,-15).
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
  [Initializer(typeof(UmlNode))]
  public class UmlNodeInitializer : Initializer<UmlNode>
  {
    public override void Drop(UmlNode element, Vector2D point)
    {
      base.Drop(element, point);
      element.AbsoluteControlPoint *= 3;
    }
  }
}
