/*
 * Adds a category of left-kind arrow cycles that differs from its siblings in its name, a priority
 * of 10000 + 20 = 10020, and a Clearance of 0.1 on each cycle.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
  public class CyclesToolboxBuilder2 : CyclesToolboxBuilderBase
  {
    protected override string GetCategoryCaption()
    {
      return Localize("ArrowsCommon2", "Arrows common 2");
    }

    protected override string GetCategoryName()
    {
      return "ArrowsCommon2";
    }

    public override int Priority
    {
      get
      {
        return base.Priority + 20;
      }
    }

    protected override void CreateElements()
    {
      CreateGroup(Localize("Cycle"), () => new ArrowCycle() { Kind = ArrowCycleKind.Left, Clearance = 0.1 }, () => new ArrowCyclePart());
    }


  }
}
