/*
 * New text blocks get the base initial properties first, and then their style name is set to Node,
 * overriding any base value.
 */
using Belrelio.Drawing;

using Belrelio;

namespace Belrelio.Diagrams
{
  [Initializer(typeof(TextBlockBase))]
  public class TextBlockBaseInitAspect : Initializer<TextBlockBase>
  {
    public override void InitProperties(TextBlockBase element)
    {
      base.InitProperties(element);
      element.StyleName = "Node";
    }
  }
}
