/*
 * Before a move starts on a beziergon, its transform is reset, and only then does the base move
 * begin.
 */
using Belrelio.Drawing;

using Belrelio;

namespace Belrelio.Diagrams
{
  [MoveBehaviour(typeof(Beziergon))]
  public class BeziergonMoveBehaviour : MoveBehaviour<Beziergon>
  {
    public override void StartTransform()
    { 
      Element.ResetTransform();
      base.StartTransform();
    }
  }
}
