/*
 * Lets a text block be replaced by any TextBlockBase type and copies its text to the replacement
 * before the base replacement logic runs.
 */
using System;

using Belrelio.Drawing;

using Belrelio;

namespace Belrelio.Diagrams
{
  [DesignTimeBehaviour(typeof(TextBlockBase))]
  public class TextBlockBaseDesignTimeBehaviour : DesignTimeBehaviour<TextBlockBase>
  {
    public override bool CanBeReplacedWith(TextBlockBase element, Type type)
    { return typeof(TextBlockBase).IsAssignableFrom(type); }

    public override void OnReplace(TextBlockBase element, object newElement)
    {
      TextBlockBase target = newElement as TextBlockBase;
      target.Text = element.Text;
      base.OnReplace(element, newElement);
    }
  }
}
