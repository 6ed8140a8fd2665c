/*
 * Makes square text blocks report that their aspect ratio must always be kept.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams;

[DesignTimeBehaviour(typeof(SquareTextBlockBase))]
public class SquareTextBlockBaseDesignTimeBehaviour: DesignTimeBehaviour<SquareTextBlockBase>
{
    public override bool GetAlwaysKeepAspectRatio(SquareTextBlockBase element) => true;
}
