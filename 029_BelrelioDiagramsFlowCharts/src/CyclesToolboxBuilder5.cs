/*
 * Adds an ellipse category at priority 10050 with three groups of ellipse cycles: forward, reverse
 * and both.
 */
using Belrelio.Drawing;
using System;
using System.Linq;

namespace Belrelio.Diagrams.FlowCharts
{
  public class CyclesToolboxBuilder5 : CyclesToolboxBuilderBase
  {
    protected override string GetCategoryCaption()
    {
      return Localize("Ellipse");
    }

    protected override string GetCategoryName()
    {
      return "Ellipse";
    }

    public override int Priority
    {
      get
      {
        return base.Priority + 50;
      }
    }

    protected override void CreateElements()
    {
      // The explicit counts give four items per group, with 1, 2, 3 and 6 parts, instead of the
      // base default of one through six.
      CreateGroup(Localize("Cycle forward"), () => new EllipseCycle() { Kind = EllipseCycleKind.Forward }, () => new EllipseCyclePart(), 1, 2, 3, 6);
      // Only the reverse group sets ArrowCapLength, to 1.
      CreateGroup(Localize("Cycle backward"), () => new EllipseCycle() { Kind = EllipseCycleKind.Reverse, ArrowCapLength = 1 }, () => new EllipseCyclePart(), 1, 2, 3, 6);
      CreateGroup(Localize("Cycle double"), () => new EllipseCycle() { Kind = EllipseCycleKind.Both }, () => new EllipseCyclePart(), 1, 2, 3, 6);
    }
 
  }
}
