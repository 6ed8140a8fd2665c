/*
 * Adds a category of full-kind arrow cycles, which the base class builds as six items with one to
 * six parts each, at priority 10000 + 40 = 10040.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
  public class CyclesToolboxBuilder4 : CyclesToolboxBuilderBase
  {
    protected override string GetCategoryCaption()
    {
      return Localize("ArrowsComplex", "Arrows complex");
    }

    protected override string GetCategoryName()
    {
      return "ArrowsComplex";
    }

    public override int Priority
    {
      get
      {
        return base.Priority + 40;
      }
    }

    protected override void CreateElements()
    {
      CreateGroup(Localize("Cycle"), () => new ArrowCycle() { Kind = ArrowCycleKind.Full }, () => new ArrowCyclePart());
    }

  }
}
