/*
 * Makes every square text block keep its aspect ratio, whatever the element's state.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [DesignTimeBehaviour(typeof(SquareTextBlockBase))]
    public class SquareTextBlockBaseDesignTimeBehaviour : DesignTimeBehaviour<SquareTextBlockBase>
    {
        public override bool GetAlwaysKeepAspectRatio(SquareTextBlockBase element)
        {
            return true;
        }
    }
}
