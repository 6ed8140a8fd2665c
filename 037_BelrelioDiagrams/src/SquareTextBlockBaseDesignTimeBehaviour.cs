/*
 * Makes square text blocks keep their aspect ratio at design time, returning true whatever the
 * element's state.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.DesignTime;


using Belrelio;

namespace Belrelio.Diagrams
{
  [DesignTimeBehaviour(typeof(SquareTextBlockBase))]
  public class SquareTextBlockBaseDesignTimeBehaviour : DesignTimeBehaviour<SquareTextBlockBase>
  {
    public override bool GetAlwaysKeepAspectRatio(SquareTextBlockBase element)
    { return true; }
  }
}
