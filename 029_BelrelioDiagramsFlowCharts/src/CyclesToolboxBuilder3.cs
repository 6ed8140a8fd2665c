/*
 * Adds a category of reverse arrow cycles, which the base class builds as six items with one to
 * six parts each, at priority 10000 + 30 = 10030.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
  public class CyclesToolboxBuilder3 : CyclesToolboxBuilderBase
  {
    protected override string GetCategoryCaption()
    {
      return Localize("ArrowsPlain", "Arrows plain");
    }

    protected override string GetCategoryName()
    {
      return "ArrowsPlain";
    }

    public override int Priority
    {
      get
      {
        return base.Priority + 30;
      }
    }

    protected override void CreateElements()
    {
      CreateGroup(Localize("Cycle"), () => new ArrowCycle() { Kind = ArrowCycleKind.Reverse }, () => new ArrowCyclePart());
    }

  }
}
