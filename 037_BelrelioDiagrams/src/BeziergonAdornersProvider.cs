/*
 * Adds resize handles and a rotation handle to beziergons, after whatever the base provider adds.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

using Belrelio;

namespace Belrelio.Diagrams
{
  [AdornersProvider(typeof(Beziergon))]
  public class BeziergonAdornersProvider : AdornersProvider<Beziergon>
  {
    public override void GetAdorners(Beziergon element, IList<Adorner> adorners)
    {
      base.GetAdorners(element, adorners);

      ResizeAdorner.CreateResizeAdorners(adorners, element, this.Container, null);
      adorners.Add(new RotateAdorner(Container, element, null));
    }
  }
}
